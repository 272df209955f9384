/*
 * Queries store-kind ids within one store-kind type through scalar calls on MD. CmdType 1 returns
 * the highest StoreKindID as an int, and CmdType 2 tests whether a given id exists.
 */
using OBDAL;
using OBModel;

namespace PELTEZO._03BookStoreCooperation.BookStoreBasicInfo
{
    /// <summary>
    /// 功能描述：门店分类表 业务逻辑类
    /// </summary>
    public class BLL_StoreKindType_N : BLL_OB<MD_StoreKindType_N, DAL_StoreKindType_N>
    {
        /// <summary>
        /// 门店分类类型最大ID
        /// </summary>
        /// <returns></returns>
        public int MaxStoreKindID(string storeKindTypeID)
        {
            MD.CmdType = 1;
            MD.StoreKindTypeID = storeKindTypeID;
            return (int)this.Scalar();
        }

        /// <summary>
        /// 验证是否存在门店KindID
        /// </summary>
        /// <returns></returns>
        public bool ExistsKindID(string storeKindTypeID, string storeKindID)
        {
            MD.CmdType = 2;
            MD.StoreKindTypeID = storeKindTypeID;
            MD.StoreKindID = storeKindID;
            // Any non-null scalar counts as the id existing.
            return this.Scalar() != null;
        }

    }
}
