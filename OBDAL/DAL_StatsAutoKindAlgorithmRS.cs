/*
 * Adds nothing to DAL_OB, so its default queries run on table StatsAutoKindAlgorithmRS.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StatsAutoKindAlgorithmRS : DAL_OB<MD_StatsAutoKindAlgorithmRS>
    {
    }
}
