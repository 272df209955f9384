/*
 * Answers yes/no questions about dealer-type records. CmdType and a key are placed on MD before
 * Scalar runs. CanDel returns true when Scalar gives null, and the Exists methods return true when
 * it gives any value.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 经销商类型
    /// </summary>
    public class BLL_BaseInfo_DealerType : BLL_OB<MD_BaseInfo_DealerType, DAL_BaseInfo_DealerType>
    {
        /// <summary>
        /// 是否可删除经销商类型
        /// </summary>
        /// <param name="dealerTypeID">经销商类型ID</param>
        /// <returns></returns>
        public bool CanDel(int dealerTypeID)
        {
            MD.CmdType = 3;
            MD.dealerType = dealerTypeID;
            // Inverted on purpose: a null scalar means nothing was found for this type, so it
            // counts as deletable.
            return this.Scalar() == null;
        }

        /// <summary>
        /// 是否存在经销商类型
        /// </summary>
        /// <param name="dealerTypeName">经销商类型名称</param>
        /// <returns></returns>
        public bool ExistsDealerTypeName(string dealerTypeName)
        {
            MD.CmdType = 2;
            MD.dealerTypeName = dealerTypeName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在经销商类型
        /// </summary>
        /// <param name="dealerTypeID"></param>
        /// <returns></returns>
        public bool ExistDealerTypeID(int dealerTypeID)
        {
            MD.CmdType = 1;
            // Shares the dealerType field with CanDel, so the two calls differ only in CmdType.
            MD.dealerType = dealerTypeID;
            return this.Scalar() != null;
        }

    }
}
