/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard
{
    public class MD_AuthorFieldCount : MD_OB
    {
    }
}
