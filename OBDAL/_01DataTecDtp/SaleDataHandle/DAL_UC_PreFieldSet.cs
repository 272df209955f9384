using OBModel._01SolteRix.SaleDataHandle;

namespace OBDAL._01SolteRix.SaleDataHandle
{
    public class DAL_UC_PreFieldSet : DAL_OB<MD_UC_PreFieldSet>
    {
    }
}
