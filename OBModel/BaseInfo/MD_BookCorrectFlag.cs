/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel.BaseInfo
{
    public class MD_BookCorrectFlag : MD_OB
    {
    }
}
