/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.SaleDataHandle
{
    public class MD_SpecialStore : MD_OB
    {
    }
}
