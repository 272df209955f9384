/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel
{
    public class MD_StoreBookInfoQry : MD_OB
    {
    }
}
