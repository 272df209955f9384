using OBDAL._07ReportProduct.AutoProduct;
using OBModel._07ReportProduct.AutoProduct;

namespace PELTEZO._07ReportProduct.AutoProduct
{
    /// <summary>
    /// BLL_CalcItemInfo BLL层
    /// 2014/5/6 12:17:14
    /// </summary>
    public class BLL_CalcItemInfo : BLL_OB<MD_CalcItemInfo, DAL_CalcItemInfo>
    {
    }
}
