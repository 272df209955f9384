/*
 * Binds MD_WebStoreQualityControlImport to DAL_OB, adding and overriding no member at all.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;

namespace OBDAL._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class DAL_WebStoreQualityControlImport : DAL_OB<MD_WebStoreQualityControlImport>
    {
    }
}
