/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.DealerAutomation
{
    public class MD_DealerAutomation : MD_OB
    {
    }
}
