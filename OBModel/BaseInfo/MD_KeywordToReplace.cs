namespace OBModel.BaseInfo
{
    public class MD_KeywordToReplace : MD_OB
    {
    }
}
