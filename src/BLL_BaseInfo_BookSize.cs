using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 代包装
    /// </summary>
    public class BLL_BaseInfo_BookSize : BLL_OB<MD_BaseInfo_BookSize, DAL_BaseInfo_BookSize>
    {
        /// <summary>
        /// 是否存在代包装
        /// </summary>
        /// <param name="bookSizeName"></param>
        /// <returns></returns>
        public bool ExistsBookSizeName(string bookSizeName)
        {
            // CmdType 2 checks by name and CmdType 1 by ID; a null scalar means no match.
            MD.CmdType = 2;
            MD.bookSize = bookSizeName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在代包装
        /// </summary>
        /// <param name="bookSizeID"></param>
        /// <returns></returns>
        public bool ExistBookSizeID(int bookSizeID)
        {
            // A non-null scalar means the ID exists.
            MD.CmdType = 1;
            MD.bookSizeID = bookSizeID;
            return this.Scalar() != null;
        }
    }
}
