/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    public class MD_ProductionInfo : MD_OB
    {
    }
}
