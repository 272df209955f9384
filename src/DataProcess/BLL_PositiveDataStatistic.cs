/*
 * Binds MD_PositiveDataStatistic to DAL_PositiveDataStatistic through BLL_OB, adding no members of
 * its own.
 */
using OBModel.DataProcess;
using OBDAL.DataProcess;

namespace PELTEZO.DataProcess
{
    public class BLL_PositiveDataStatistic : BLL_OB<MD_PositiveDataStatistic, DAL_PositiveDataStatistic>
    {
        public BLL_PositiveDataStatistic()
            : base()
                { }
    }
}
