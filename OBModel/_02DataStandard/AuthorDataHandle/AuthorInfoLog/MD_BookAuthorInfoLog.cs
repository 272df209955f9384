/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.AuthorDataHandle.AuthorInfoLog
{
    public class MD_BookAuthorInfoLog : MD_OB
    {
    }
}
