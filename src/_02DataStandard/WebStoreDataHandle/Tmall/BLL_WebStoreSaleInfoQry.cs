/*
 * Binds the sale-info query model to its data class by deriving from BLL_OB, adding nothing.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_WebStoreSaleInfoQry : BLL_OB<MD_WebStoreSaleInfoQry, DAL_WebStoreSaleInfoQry>
    {
    }
}
