/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    public class MD_ProductAuthor : MD_OB
    {
    }
}
