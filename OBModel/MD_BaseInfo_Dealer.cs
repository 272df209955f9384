namespace OBModel
{
    public class MD_BaseInfo_Dealer : MD_OB
    {
    }
}
