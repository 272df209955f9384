/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    public class MD_BookMarkLog : MD_OB
    {
    }
}
