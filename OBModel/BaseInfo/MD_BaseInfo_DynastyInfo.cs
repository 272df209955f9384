namespace OBModel.BaseInfo
{
    public class MD_BaseInfo_DynastyInfo : MD_OB
    {
    }
}
