/*
 * Business logic for publishMain records that adds three lookups to BLL_OB, keyed by string rather
 * than int. Each lookup writes a CmdType code and a field onto the shared model MD and then reads
 * Scalar(). CanDel treats null as permission, and the two existence checks treat non-null as a
 * hit. The fields remain set on MD.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_PublishMain 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PublishMain : BLL_OB<MD_BaseInfo_PublishMain, DAL_BaseInfo_PublishMain>
    {
        /// <summary>
        /// 指定的成员地点代码能否删除，当有书籍使用该成员地点代码时，不能删除
        /// </summary>
        /// <param name="publishmain">成员地点编号</param>
        /// <returns></returns>
        public bool CanDel(string publishmain)
        {
            MD.CmdType = 3;
            MD.publishMain = publishmain;
            // Deletion is allowed only when code 3 yields a null scalar for this key.
            return Scalar() == null;
        }

        /// <summary>
        /// 指定成员地点代码是否已存在
        /// </summary>
        /// <param name="publishmainname">成员地点名称</param>
        /// <returns></returns>
        public bool ExistsPublishMainName(string publishmainname)
        {
            MD.CmdType = 2;
            MD.publishMainName = publishmainname;
            // The name lookup uses code 2 and publishMainName.
            return Scalar() != null;
        }

        public bool ExistPublishMainID(string publishmain)
        {
            // This reuses the publishMain field that CanDel sets, with code 1 in place of 3.
            MD.CmdType = 1;
            MD.publishMain = publishmain;
            return Scalar() != null;
        }
    }
}
