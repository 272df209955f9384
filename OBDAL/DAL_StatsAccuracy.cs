/*
 * Adds nothing to DAL_OB, so its default queries run on table StatsAccuracy.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StatsAccuracy : DAL_OB<MD_StatsAccuracy>
    {
    }
}
