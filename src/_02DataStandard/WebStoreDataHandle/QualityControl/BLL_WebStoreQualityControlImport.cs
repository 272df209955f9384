/*
 * Binds MD_WebStoreQualityControlImport to DAL_WebStoreQualityControlImport by deriving from
 * BLL_OB; the class body adds no members of its own.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;
using OBDAL._02DataStandard.WebStoreDataHandle.QualityControl;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class BLL_WebStoreQualityControlImport : BLL_OB<MD_WebStoreQualityControlImport, DAL_WebStoreQualityControlImport>
    {
         
    }
}
