using OBDAL._07ReportProduct.AutoProduct;
using OBModel._07ReportProduct.AutoProduct;

namespace PELTEZO._07ReportProduct.AutoProduct
{
    /// <summary>
    /// BLL_StepInfo BLL层
    /// 2014/8/5 11:17:29
    /// </summary>
    public class BLL_StepInfo : BLL_OB<MD_StepInfo, DAL_StepInfo>
    {
    }
}
