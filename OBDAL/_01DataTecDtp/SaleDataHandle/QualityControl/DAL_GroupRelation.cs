/*
 * Serves MD_GroupRelation through the DAL_OB base, adding no commands of its own.
 */
using OBModel._01DataTecDtp.SaleDataHandle.QualityControl;

namespace OBDAL._01DataTecDtp.SaleDataHandle.QualityControl
{
    public class DAL_GroupRelation : DAL_OB<MD_GroupRelation>
    {
    }
}
