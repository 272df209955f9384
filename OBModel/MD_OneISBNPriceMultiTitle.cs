/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel
{
    public class MD_OneISBNPriceMultiTitle : MD_OB
    {
    }
}
