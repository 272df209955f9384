/*
 * Binds MD_CalcItemInfo to DAL_OB and adds or overrides no member.
 */
using OBModel._07ReportProduct.AutoProduct;

namespace OBDAL._07ReportProduct.AutoProduct
{
    public class DAL_CalcItemInfo : DAL_OB<MD_CalcItemInfo>
    {
    }
}
