/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.SubjectKind
{
    public class MD_ProjectDataStatus : MD_OB
    {
    }
}
