/*
 * Adds a numeric paper ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Paper : MD_OB
    {
        public int paperID { get; set; }
        public string paperName { get; set; }
    }
}
