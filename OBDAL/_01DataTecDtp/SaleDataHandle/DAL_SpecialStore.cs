/*
 * Serves MD_SpecialStore through the DAL_OB base, adding no commands of its own.
 */
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    public class DAL_SpecialStore : DAL_OB<MD_SpecialStore>
    {
    }
}
