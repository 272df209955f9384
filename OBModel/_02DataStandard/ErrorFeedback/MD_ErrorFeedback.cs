/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.ErrorFeedback
{
    public class MD_ErrorFeedback : MD_OB
    {
    }
}
