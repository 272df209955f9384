/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.Tmall
{
    public class MD_ImportOBHistory : MD_OB
    {
    }
}
