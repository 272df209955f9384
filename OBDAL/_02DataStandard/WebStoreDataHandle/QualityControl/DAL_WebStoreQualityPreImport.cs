/*
 * Binds MD_WebStoreQualityPreImport to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;

namespace OBDAL._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class DAL_WebStoreQualityPreImport : DAL_OB<MD_WebStoreQualityPreImport>
    {
    }
}
