/*
 * Adds a numeric publish-group ID and its name text to MD_OB.
 */
namespace OBModel
{
    public class MD_BaseInfo_PublishGroup : MD_OB
    {
        public int publishGroupID { get; set; }
        public string publishGroupName { get; set; }
    }
}
