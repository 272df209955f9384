/*
 * Adds nothing to DAL_OB, so its default queries run on table OnSaleSelect.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_OnSaleSelect : DAL_OB<MD_OnSaleSelect>
    {
    }
}
