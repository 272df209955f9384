/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel
{
    public class MD_BookLogQry_Basic : MD_OB
    {
    }
}
