/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.AuthorDataHandle
{
    public class MD_ForeignerKeyword : MD_OB
    {
    }
}
