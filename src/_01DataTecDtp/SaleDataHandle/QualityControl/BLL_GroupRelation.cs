/*
 * Binds MD_GroupRelation to DAL_GroupRelation through BLL_OB, adding no members of its own.
 */
using CommonLib;
using CommonApi;
using OBDAL._01DataTecDtp.SaleDataHandle.QualityControl;
using OBModel._01DataTecDtp.SaleDataHandle.QualityControl;
using OBModel;
using PELTEZO.Common;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.QualityControl
{
    public class BLL_GroupRelation : BLL_OB<MD_GroupRelation, DAL_GroupRelation>
    {
    }


}
