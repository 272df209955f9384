/*
 * Supplier business logic that overrides five BLL_OB members. Four of them forward their argument
 * to the base unchanged. The two-argument GetDataTable always passes modify = true, so it is the
 * only override whose result can differ from the inherited behaviour.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类 BLL_BaseInfo_SupplyInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_SupplyInfo : BLL_OB<MD_BaseInfo_SupplyInfo, DAL_BaseInfo_SupplyInfo>
    {
        public override System.Data.DataTable GetDataTable(OBModel.MD_BaseInfo_SupplyInfo t, bool modify)
        {
            // Whatever modify the caller supplies, the base always receives true.
            return base.GetDataTable(t, true);
        }
        public override System.Data.DataSet GetDataSet(OBModel.MD_BaseInfo_SupplyInfo t)
        {
            // GetDataSet, UpDate, Delete and Insert below are pure pass-throughs to the base
            // members.
            return base.GetDataSet(t);
        }
        public override int UpDate(OBModel.MD_BaseInfo_SupplyInfo t)
        {
            return base.UpDate(t);
        }
        public override int Delete(OBModel.MD_BaseInfo_SupplyInfo t)
        {
            return base.Delete(t);
        }
        public override int Insert(OBModel.MD_BaseInfo_SupplyInfo t)
        {
            return base.Insert(t);
        }
    }
}
