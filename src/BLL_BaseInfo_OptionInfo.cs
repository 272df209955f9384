/*
 * Option-info business logic whose two GetDataTable overrides forward their arguments unchanged,
 * including modify, unlike the sibling classes that force true.
 */
using System.Linq.Expressions;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_OptionInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_OptionInfo : BLL_OB<MD_BaseInfo_OptionInfo, DAL_BaseInfo_OptionInfo>
    {
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_OptionInfo t)
        {
            return base.GetDataTable(t);
        }
        public override System.Data.DataTable GetDataTable(MD_BaseInfo_OptionInfo t, bool modify)
        {
            // Here modify is passed through as given, so false reaches the base as false.
            return base.GetDataTable(t, modify);
        }
    }
}
