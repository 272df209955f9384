/*
 * Declares the breed-statistics business class over BLL_OB with its model and data class; the body
 * is empty.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;
using OBDAL._02DataStandard.WebStoreDataHandle.Tmall;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.Tmall
{
    public class BLL_TmallBreedStatics : BLL_OB<MD_TmallBreedStatics, DAL_TmallBreedStatics>
    {

    }
}
