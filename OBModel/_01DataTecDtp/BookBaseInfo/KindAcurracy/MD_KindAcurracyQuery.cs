/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.KindAcurracy
{
    public class MD_KindAcurracyQuery : MD_OB
    {
    }
}
