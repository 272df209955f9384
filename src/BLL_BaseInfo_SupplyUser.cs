/*
 * Supplier-user business logic on BLL_OB with a single GetDataSet override that forwards its model
 * unchanged to the base.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类 BLL_BaseInfo_SupplyUser 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_SupplyUser : BLL_OB<MD_BaseInfo_SupplyUser, DAL_BaseInfo_SupplyUser>
    {
        public override System.Data.DataSet GetDataSet(OBModel.MD_BaseInfo_SupplyUser t)
        {
            return base.GetDataSet(t);
        }
    }
}
