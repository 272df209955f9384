/*
 * Looks up new-dealer definitions by name (CmdType 2) or by ID (CmdType 1). The value goes onto MD
 * before Scalar runs, and any non-null result counts as existing. Fields set by an earlier call on
 * the same instance are left as they were.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 新经销商对业务的定义
    /// </summary>
    public class BLL_BaseInfo_NewOBDealer : BLL_OB<MD_BaseInfo_NewOBDealer, DAL_BaseInfo_NewOBDealer>
    {
        /// <summary>
        /// 判断是否存在新经销商对UA的定义
        /// </summary>
        /// <param name="dealername"></param>
        /// <returns></returns>
        public bool ExistsDealerName(string dealername)
        {
            MD.CmdType = 2;
            MD.DealerName = dealername;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在新经销商对UA的定义
        /// </summary>
        /// <param name="dealerid"></param>
        /// <returns></returns>
        public bool ExistDealerID(int dealerid)
        {
            MD.CmdType = 1;
            MD.DealerID = dealerid;
            return this.Scalar() != null;
        }
    }
}
