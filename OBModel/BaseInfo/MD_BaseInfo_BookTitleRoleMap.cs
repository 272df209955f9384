namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_BookTitleRoleMap : MD_OB
    {
    }
}
