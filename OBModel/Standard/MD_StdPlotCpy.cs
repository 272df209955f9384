/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel.Standard
{
    public class MD_StdPlotCpy : MD_OB
    {
    }
}
