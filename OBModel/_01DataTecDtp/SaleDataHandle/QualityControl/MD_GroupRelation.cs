/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.SaleDataHandle.QualityControl
{
    public class MD_GroupRelation : MD_OB
    {
    }
}
