/*
 * Supplier-principal business logic on BLL_OB whose two overrides, UpDate and GetDataSet, forward
 * their argument to the base unchanged.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类 BLL_BaseInfo_SupplyPrincipal 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_SupplyPrincipal : BLL_OB<MD_BaseInfo_SupplyPrincipal, DAL_BaseInfo_SupplyPrincipal>
    {
        public override int  UpDate(OBModel.MD_BaseInfo_SupplyPrincipal t)
        {
 	         // The return value is whatever the base UpDate returns for this model.
 	         return base.UpDate(t);
        }
        public override System.Data.DataSet GetDataSet(OBModel.MD_BaseInfo_SupplyPrincipal t)
        {
            return base.GetDataSet(t);
        }
    }
}
