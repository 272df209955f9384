/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel
{
    public class MD_UC_Kind : MD_OB
    {
    }
}
