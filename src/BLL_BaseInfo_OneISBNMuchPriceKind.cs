/*
 * Tests whether a one-ISBN-many-prices kind exists, by name with CmdType 2 or by ID with CmdType
 * 1. The key is written to MD, Scalar is called, and a non-null result means it exists.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 一号多价品种类别
    /// </summary>
    public class BLL_BaseInfo_OneISBNMuchPriceKind : BLL_OB<MD_BaseInfo_OneISBNMuchPriceKind, DAL_BaseInfo_OneISBNMuchPriceKind>
    {
        /// <summary>
        /// 判断是否存在一号多价品种类别名称
        /// </summary>
        /// <param name="kindName"></param>
        /// <returns></returns>
        public bool ExistsKindName(string kindName)
        {
            MD.CmdType = 2;
            MD.kindName = kindName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在一号多价品种类别
        /// </summary>
        /// <param name="kindID"></param>
        /// <returns></returns>
        public bool ExistKindID(int kindID)
        {
            MD.CmdType = 1;
            MD.kindID = kindID;
            return this.Scalar() != null;
        }
    }
}
