using OBDAL._07ReportProduct;
using OBModel._07ReportProduct;

namespace PELTEZO._07ReportProduct
{
    /// <summary>
    /// BLL_CalcTempDataLog BLL层
    /// 2015/3/7 14:14:26
    /// </summary>
    public class BLL_CalcTempDataLog : BLL_OB<MD_CalcTempDataLog, DAL_CalcTempDataLog>
    {
        
    }
}
