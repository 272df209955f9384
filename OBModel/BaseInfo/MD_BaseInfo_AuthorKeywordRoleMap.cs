namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_AuthorKeywordRoleMap : MD_OB
    {
    }
}
