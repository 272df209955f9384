/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class MD_TargetBaseInfo : MD_OB
    {
    }
}
