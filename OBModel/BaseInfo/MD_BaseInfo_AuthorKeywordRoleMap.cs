/*
 * Extends MD_OB with an integer AuthorRoleID and a string KeywordName.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_AuthorKeywordRoleMap : MD_OB
    {
        public int AuthorRoleID { get; set; }
        public string KeywordName { get; set; }
    }
}
