/*
 * Data access for MD_DataProcessTaskSetGroup that uses only the members inherited from DAL_OB.
 */
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    public class DAL_DataProcessTaskSetGroup : DAL_OB<MD_DataProcessTaskSetGroup>
    {
    }
}
