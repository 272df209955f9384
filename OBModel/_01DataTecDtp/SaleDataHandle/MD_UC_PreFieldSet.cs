/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.SaleDataHandle
{
    public class MD_UC_PreFieldSet : MD_OB
    {
    }
}
