/*
 * Print-shop business logic on BLL_OB that changes only the two-argument GetDataTable, forcing its
 * modify flag to true.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类 BLL_BaseInfo_PrintShop 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PrintShop : BLL_OB<MD_BaseInfo_PrintShop, DAL_BaseInfo_PrintShop>
    {
        public override System.Data.DataTable GetDataTable(OBModel.MD_BaseInfo_PrintShop t, bool modify)
        {
            // The incoming modify value is ignored, and every call reaches the base with true.
            return base.GetDataTable(t, true);
        }
    }
}
