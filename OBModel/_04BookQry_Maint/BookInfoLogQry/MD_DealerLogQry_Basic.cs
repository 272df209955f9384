/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._04BookQry_Maint.BookInfoLogQry
{
    public class MD_DealerLogQry_Basic : MD_OB
    {
    }
}
