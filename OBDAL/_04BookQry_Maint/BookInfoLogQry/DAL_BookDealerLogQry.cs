/*
 * Binds MD_BookDealerLogQry to DAL_OB and adds or overrides no member.
 */
using OBModel._04BookQry_Maint.BookInfoLogQry;

namespace OBDAL._04BookQry_Maint.BookInfoLogQry
{
    public class DAL_BookDealerLogQry : DAL_OB<MD_BookDealerLogQry>
    {
    }
}
