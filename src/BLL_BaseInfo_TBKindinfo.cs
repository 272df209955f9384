/*
 * TB kind-info business logic with two GetDataTable overrides. The two-argument overload forces
 * modify to true, and the one-argument overload passes straight through to the base.
 */
using System.Linq.Expressions;
using System.Data;
using OBModel;
using OBDAL;


namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_TBKindinfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_TBKindinfo : BLL_OB<MD_BaseInfo_TBKindInfo, DAL_BaseInfo_TBKindinfo>
    {
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_TBKindInfo t, bool modify)
        {
            // The caller's modify value is dropped, so true always reaches the base.
            return base.GetDataTable(t, true);
        }
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_TBKindInfo t)
        {
            return base.GetDataTable(t);
        }

    }
}
