/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel
{
    public class MD_StoreChangeInfo_Details : MD_OB
    {
    }
}
