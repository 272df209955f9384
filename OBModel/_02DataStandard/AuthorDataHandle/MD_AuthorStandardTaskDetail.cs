/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.AuthorDataHandle
{
    public class MD_AuthorStandardTaskDetail : MD_OB
    {
    }
}
