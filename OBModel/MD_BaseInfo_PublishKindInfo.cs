/*
 * Adds a numeric publish-kind ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_PublishKindInfo : MD_OB
    {
        public int publishkindID { get; set; }
        public string publishkindName { get; set; }
    }
}
