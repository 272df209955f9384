using OBDAL._07ReportProduct;
using OBModel._07ReportProduct;
using OBModel.BaseInfo;

namespace PELTEZO._07ReportProduct
{
    /// <summary>
    /// BLL_AssigBookImport BLL层
    /// 2015/4/16 11:10:19
    /// </summary>
    public class BLL_AssigBookImport : BLL_OB<MD_AssigBookImport, DAL_AssigBookImport>
    {

    }
}
