/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.SubjectKind
{
    public class MD_ProjectDictionary : MD_OB
    {
    }
}
