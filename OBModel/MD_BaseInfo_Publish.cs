/*
 * Adds a numeric publish ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_Publish : MD_OB
    {
        public int publishID { get; set; }
        public string publishName { get; set; }
    }
}
