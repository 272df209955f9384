/*
 * Derives the progress-statistics business class from BLL_OB with its model and data types and no
 * members.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;


namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TMallProgressStatistics : BLL_OB<MD_TMallProgressStatistics, DAL_TMallProgressStatistics>
    {
       
    }
}
