/*
 * Supplier-contact business logic whose model type is MD_BaseInfo_SupplyInfo, the same model as
 * the supplier class, paired with DAL_BaseInfo_SupplyLinkMan. It overrides three read methods, and
 * only the two-argument GetDataTable alters its input.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_SupplyLinkMan 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_SupplyLinkMan : BLL_OB<MD_BaseInfo_SupplyInfo, DAL_BaseInfo_SupplyLinkMan>
    {
        public override System.Data.DataTable GetDataTable(OBModel.MD_BaseInfo_SupplyInfo t, bool modify)
        {
            // The modify flag is replaced with true before reaching the base.
            return base.GetDataTable(t, true);
        }
        public override System.Data.DataTable GetDataTable(OBModel.MD_BaseInfo_SupplyInfo t)
        {
            // This and GetDataSet below forward their model unchanged.
            return base.GetDataTable(t);
        }
        public override DataSet GetDataSet(MD_BaseInfo_SupplyInfo t)
        {
            return base.GetDataSet(t);
        }
    }
}
