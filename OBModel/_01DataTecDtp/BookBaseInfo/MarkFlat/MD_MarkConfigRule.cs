/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat
{
    public class MD_MarkConfigRule : MD_OB
    {
    }
}
