/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    public class MD_PrizeTypeDic : MD_OB
    {
    }
}
