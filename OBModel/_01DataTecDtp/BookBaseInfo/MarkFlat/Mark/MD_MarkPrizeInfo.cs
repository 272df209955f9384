/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    public class MD_MarkPrizeInfo : MD_OB
    {
    }
}
