/*
 * Binds MD_CalcTempDataLog to DAL_OB and adds or overrides no member.
 */
using OBModel._07ReportProduct;

namespace OBDAL._07ReportProduct
{
    public class DAL_CalcTempDataLog : DAL_OB<MD_CalcTempDataLog>
    {
    }
}
