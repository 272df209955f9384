/*
 * Adds no members. All behaviour comes from BLL_OB with this model and data-access pair.
 */
using OBModel;
using OBDAL;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport
{
    public class BLL_UC_PreFieldSet : BLL_OB<MD_UC_PreFieldSet, OBDAL._01DataTecDtp.SaleDataHandle.DAL_UC_PreFieldSet>
    {
    }
}
