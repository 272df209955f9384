/*
 * Declares a model type that adds no members to those inherited from MD_OB.
 */
namespace OBModel.Common
{
    public class MD_BookErrorSubmit : MD_OB
    {
    }
}
