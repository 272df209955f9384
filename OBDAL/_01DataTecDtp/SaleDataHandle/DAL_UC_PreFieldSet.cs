/*
 * Serves MD_UC_PreFieldSet through the DAL_OB base, adding no commands of its own.
 */
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    public class DAL_UC_PreFieldSet : DAL_OB<MD_UC_PreFieldSet>
    {
    }
}
