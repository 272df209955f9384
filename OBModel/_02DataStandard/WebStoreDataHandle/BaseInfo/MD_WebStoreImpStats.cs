/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class MD_WebStoreImpStats : MD_OB
    {
    }
}
