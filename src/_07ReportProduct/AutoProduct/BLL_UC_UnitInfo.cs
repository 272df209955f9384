using PELTEZO.BaseInfo;
using OBDAL._07ReportProduct.AutoProduct;
using OBModel._07ReportProduct.AutoProduct;

namespace PELTEZO._07ReportProduct.AutoProduct
{
    /// <summary>
    /// BLL_UC_UnitInfo BLL层
    /// 2014/8/5 11:15:19
    /// </summary>
    public class BLL_UC_UnitInfo : BLL_OB<MD_UC_UnitInfo, DAL_UC_UnitInfo>
    {
    }
}
