/*
 * Western-book kind business logic that adds three lookups to BLL_OB, keyed by string kindID or
 * kindName. Each lookup writes a CmdType code and a field onto the shared MD, then turns
 * Scalar()'s result into a bool. CanDel is true on null, and the two existence checks are true on
 * non-null.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_WestKindInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_WestKindInfo : BLL_OB<MD_BaseInfo_WestKindInfo, DAL_BaseInfo_WestKindInfo>
    {
        /// <summary>
        /// 指定的西文书分类代码能否删除，当有书籍使用该西文书分类代码时，不能删除
        /// </summary>
        /// <param name="kindID">西文书分类编号</param>
        /// <returns></returns>
        public bool CanDel(string kindID)
        {
            MD.CmdType = 3;
            MD.kindID = kindID;
            // Deletion is permitted only when code 3 returns null for this kindID.
            return Scalar() == null;
        }

        /// <summary>
        /// 指定西文书分类代码是否已存在
        /// </summary>
        /// <param name="kindName">西文书分类名称</param>
        /// <returns></returns>
        public bool ExistsKindName(string kindName)
        {
            MD.CmdType = 2;
            MD.kindName = kindName;
            // The name lookup uses code 2 and kindName.
            return Scalar() != null;
        }

        public bool ExistKindID(string kindID)
        {
            // This uses the same kindID field as CanDel but with code 1.
            MD.CmdType = 1;
            MD.kindID = kindID;
            return Scalar() != null;
        }
    }
}
