using OBDAL._07ReportProduct;
using OBModel._07ReportProduct;

namespace PELTEZO._07ReportProduct
{
    /// <summary>
    /// BLL_CustomReport BLL层
    /// 2014/8/5 11:14:54
    /// </summary>
    public class BLL_CustomReport : BLL_OB<MD_CustomReport,DAL_CustomReport>
    {
        
    }
}
