/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel
{
    public class MD_UC_GroupInfo : MD_OB
    {
    }
}
