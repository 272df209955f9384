/*
 * Adds nothing to DAL_OB, so its default queries run on table MonthSelectResult.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_MonthSelectResult : DAL_OB<MD_MonthSelectResult>
    {
    }
}
