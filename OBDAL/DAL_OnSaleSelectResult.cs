/*
 * Adds nothing to DAL_OB, so its default queries run on table OnSaleSelectResult.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OnSaleSelectResult : DAL_OB<MD_OnSaleSelectResult>
    {
    }
}
