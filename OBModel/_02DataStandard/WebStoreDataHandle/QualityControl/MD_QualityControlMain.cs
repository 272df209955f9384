/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class MD_QualityControlMain : MD_OB
    {
    }
}
