namespace OBModel
{
    public class MD_BaseInfo_Country : MD_OB
    {
    }
}
