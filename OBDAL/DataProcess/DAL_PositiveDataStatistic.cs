/*
 * Data access for MD_PositiveDataStatistic that uses only the members inherited from DAL_OB.
 */
using OBModel.DataProcess;

namespace OBDAL.DataProcess
{
    public class DAL_PositiveDataStatistic : DAL_OB<MD_PositiveDataStatistic>
    {
    }
}
