/*
 * Binds MD_DealerLogQry_Basic to DAL_OB and adds or overrides no member.
 */
using OBModel._04BookQry_Maint.BookInfoLogQry;

namespace OBDAL._04BookQry_Maint.BookInfoLogQry
{
    public class DAL_DealerLogQry_Basic : DAL_OB<MD_DealerLogQry_Basic>
    {
    }
}
