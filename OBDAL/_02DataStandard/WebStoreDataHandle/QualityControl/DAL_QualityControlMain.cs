/*
 * Binds MD_QualityControlMain to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.WebStoreDataHandle.QualityControl;

namespace OBDAL._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class DAL_QualityControlMain : DAL_OB<MD_QualityControlMain>
    {
    }
}
