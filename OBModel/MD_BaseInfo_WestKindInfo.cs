/*
 * Adds a kind ID and a kind name to MD_OB, both held as text.
 */
namespace OBModel
{
    public class MD_BaseInfo_WestKindInfo : MD_OB
    {
        public string kindID { get; set; }
        public string kindName { get; set; }
    }
}
