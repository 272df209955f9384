/*
 * Adds a numeric except ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Except : MD_OB
    {
        public int exceptID { get; set; }
        public string exceptName { get; set; }
    }
}
