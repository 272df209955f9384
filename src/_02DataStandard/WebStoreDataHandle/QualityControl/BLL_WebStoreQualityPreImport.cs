/*
 * Derives the quality pre-import business class from BLL_OB with only its model and data types.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;
using OBDAL._02DataStandard.WebStoreDataHandle.QualityControl;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class BLL_WebStoreQualityPreImport : BLL_OB<MD_WebStoreQualityPreImport, DAL_WebStoreQualityPreImport>
    {
         
    }
}
