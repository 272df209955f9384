/*
 * Declares the statistics-rank business class on BLL_OB, supplying its model and data class and
 * nothing else.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TMallDataStatisticsRank : BLL_OB<MD_TMallDataStatisticsRank, DAL_TMallDataStatisticsRank>
    {
      
    }
}
