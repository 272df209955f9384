/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel.Standard
{
    public class MD_StdKind_Log : MD_OB
    {
    }
}
