/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel.Common
{
    public class MD_SelectDictionaryItem : MD_OB
    {
    }
}
