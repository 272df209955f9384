/*
 * Adds nothing to DAL_OB, so its default queries run on table WeekOnSaleSelect.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_WeekOnSaleSelect : DAL_OB<MD_WeekOnSaleSelect>
    {
    }
}
