/*
 * Kind-info business logic on BLL_OB with two GetDataTable overrides. The two-argument overload
 * always asks the base for modify = true, and the one-argument overload passes straight through.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类 BLL_BaseInfo_KindInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_KindInfo : BLL_OB<MD_BaseInfo_KindInfo, DAL_BaseInfo_KindInfo>
    {
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_KindInfo t, bool modify)
        {
            // The modify argument is discarded, so callers passing false still get the base result
            // for true.
            return base.GetDataTable(t, true);
        }
        public override System.Data.DataTable GetDataTable(OBModel.MD_BaseInfo_KindInfo t)
        {
            // This is a plain pass-through with the same result as the inherited method.
            return base.GetDataTable(t);
        }
    }
}
