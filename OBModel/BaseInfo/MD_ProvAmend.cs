/*
 * Declares a model type that adds no members to those inherited from MD_OB.
 */
namespace OBModel.BaseInfo
{
    public class MD_ProvAmend : MD_OB
    {
    }
}
