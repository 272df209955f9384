/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo
{
    public class MD_BookOriginalsInfo : MD_OB
    {
    }
}
