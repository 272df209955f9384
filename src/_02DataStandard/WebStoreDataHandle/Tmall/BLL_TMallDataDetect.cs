/*
 * Derives the data-detect business class from BLL_OB with its model and data types and an empty
 * body.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TMallDataDetect : BLL_OB<MD_TMallDataDetect, DAL_TMallDataDetect>
    {
      
    }
}
