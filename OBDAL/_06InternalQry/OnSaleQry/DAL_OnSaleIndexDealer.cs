/*
 * Binds MD_OnSaleIndexDealer to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry.OnSaleQry;

namespace OBDAL._06InternalQry.OnSaleQry
{
    public class DAL_OnSaleIndexDealer : DAL_OB<MD_OnSaleIndexDealer>
    {
    }
}
