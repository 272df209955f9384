/*
 * Gives MD_OB a distinct type name without adding any members.
 */
namespace OBModel.BookQry
{
    public class MD_BookLogQry : MD_OB
    {
    }
}
