/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.KindAcurracy
{
    public class MD_KindDataRange : MD_OB
    {
    }
}
