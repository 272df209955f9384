/*
 * Binds MD_UC_UnitInfo to DAL_OB and adds or overrides no member.
 */
using OBModel._07ReportProduct.AutoProduct;

namespace OBDAL._07ReportProduct.AutoProduct
{
    public class DAL_UC_UnitInfo : DAL_OB<MD_UC_UnitInfo>
    {
    }
}
