/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.KindDetect
{
    public class MD_KindDetect : MD_OB
    {
    }
}
