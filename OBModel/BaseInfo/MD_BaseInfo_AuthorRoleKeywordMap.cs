namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_AuthorRoleKeywordMap : MD_OB
    {
    }
}
