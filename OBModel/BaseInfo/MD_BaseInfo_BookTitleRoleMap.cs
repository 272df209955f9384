/*
 * Extends MD_OB with an integer RoleID and the strings ContainKeyword and ExcludeKeyword.
 */
namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_BookTitleRoleMap : MD_OB
    {
        public int RoleID { get; set; }
        public string ContainKeyword { get; set; }
        public string ExcludeKeyword { get; set; }
    }
}
