/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.Tmall
{
    public class MD_GoodsJudgment : MD_OB
    {
    }
}
