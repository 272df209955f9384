/*
 * Subclasses MD_OB with an empty body, so every member is inherited.
 */
namespace OBModel.Common
{
    public class MD_SelectFieldsCondition : MD_OB
    {
    }
}
