/*
 * Answers yes/no questions about dealer payment-method records. Each method writes CmdType and one
 * key onto the inherited MD model and then calls Scalar. CanDel counts a null result as deletable,
 * and the two Exists methods count a non-null result as found.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 经销商付款方式
    /// </summary>
    public class BLL_BaseInfo_DealerLabel : BLL_OB<MD_BaseInfo_DealerLabel, DAL_BaseInfo_DealerLabel>
    {
        /// <summary>
        /// 是否可删除经销付款款方式
        /// </summary>
        /// <param name="dealerLabelID"></param>
        /// <returns></returns>
        public bool CanDel(int dealerLabelID)
        {
            MD.CmdType = 3;
            MD.dealerLabel = dealerLabelID;
            // Reversed test: true only when Scalar returns nothing.
            return this.Scalar() == null;
        }

        /// <summary>
        /// 是否存在经销商付款方式
        /// </summary>
        /// <param name="dealerLabelName">经商商付款方式名称</param>
        /// <returns></returns>
        public bool ExistsDealerLabelName(string dealerLabelName)
        {
            MD.CmdType = 2;
            MD.dealerLabelName = dealerLabelName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在经销商付款方式
        /// </summary>
        /// <param name="dealerLabelID"></param>
        /// <returns></returns>
        public bool ExistDealerLabelID(int dealerLabelID)
        {
            // Writes the same dealerLabel field as CanDel, so only CmdType 1 versus 3 tells the
            // two lookups apart.
            MD.CmdType = 1;
            MD.dealerLabel = dealerLabelID;
            return this.Scalar() != null;
        }

    }
}
