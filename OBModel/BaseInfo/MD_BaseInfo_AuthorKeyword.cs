/*
 * Extends MD_OB with one settable string property, KeywordName.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_AuthorKeyword : MD_OB
    {
        public string KeywordName { get; set; }
    }
}
