/*
 * Adds nothing to DAL_OB, so its default queries run on table WeekOnSaleSelectResult.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_WeekOnSaleSelectResult : DAL_OB<MD_WeekOnSaleSelectResult>
    {
    }
}
