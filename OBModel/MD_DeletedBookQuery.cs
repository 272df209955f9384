/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel
{
    public class MD_DeletedBookQuery : MD_OB
    {
    }
}
