/*
 * Binds MD_AssigBookImport to DAL_OB and adds or overrides no member.
 */
using OBModel._07ReportProduct;

namespace OBDAL._07ReportProduct
{
    public class DAL_AssigBookImport : DAL_OB<MD_AssigBookImport>
    {
    }
}
