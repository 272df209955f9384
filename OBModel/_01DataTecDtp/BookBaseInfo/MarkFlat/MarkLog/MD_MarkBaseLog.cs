/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    public class MD_MarkBaseLog : MD_OB
    {
    }
}
