/*
 * Declares the data-statistics business class over BLL_OB, supplying only its model and data
 * types.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TMallDataStatistics : BLL_OB<MD_TMallDataStatistics, DAL_TMallDataStatistics>
    {
      
    }
}
