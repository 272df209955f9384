/*
 * Publish-kind business logic that adds three lookups to BLL_OB. Each lookup sets a CmdType code
 * (1, 2 or 3) and one field on the shared model MD, then maps Scalar()'s result to a bool. CanDel
 * returns true on null, while the two existence checks return true on non-null. Values written to
 * MD persist after each call.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_PublishKindInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PublishKindInfo : BLL_OB<MD_BaseInfo_PublishKindInfo, DAL_BaseInfo_PublishKindInfo>
    {
        /// <summary>
        /// 指定的出版分类代码能否删除，当有书籍使用该出版分类代码时，不能删除
        /// </summary>
        /// <param name="publishkindID">出版分类编号</param>
        /// <returns></returns>
        public bool CanDel(int publishkindID)
        {
            MD.CmdType = 3;
            MD.publishkindID = publishkindID;
            // A null scalar for code 3 is the only case that permits deletion.
            return Scalar() == null;
        }

        /// <summary>
        /// 指定出版分类代码是否已存在
        /// </summary>
        /// <param name="publishkindName">出版分类名称</param>
        /// <returns></returns>
        public bool ExistsPublishKindName(string publishkindName)
        {
            MD.CmdType = 2;
            MD.publishkindName = publishkindName;
            // The name check uses code 2 and the publishkindName field.
            return Scalar() != null;
        }

        public bool ExistPublishKindID(int publishkindID)
        {
            // This is the same id field as CanDel under code 1, so a non-null scalar means the id
            // is present.
            MD.CmdType = 1;
            MD.publishkindID = publishkindID;
            return Scalar() != null;
        }
    }
}
