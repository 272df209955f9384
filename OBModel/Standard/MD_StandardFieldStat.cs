/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel.Standard
{
    public class MD_StandardFieldStat : MD_OB
    {
    }
}
