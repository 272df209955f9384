/*
 * Dealer business logic on BLL_OB that changes only the two-argument GetDataTable and inherits
 * everything else unchanged.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_Dealer 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_Dealer : BLL_OB<MD_BaseInfo_Dealer, DAL_BaseInfo_Dealer>
    {
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_Dealer t, bool modify)
        {
            // The caller's modify flag is ignored and true is always passed to the base, so false
            // behaves exactly like true.
            return base.GetDataTable(t, true);
        }
    }
}
