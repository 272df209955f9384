/*
 * Pairs the log model with its data class through BLL_OB and adds no members.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TMallLog : BLL_OB<MD_TMallLog, DAL_TMallLog>
    {
      
    }
}
