/*
 * Publisher-group business logic that adds three lookups to BLL_OB. Each lookup writes a CmdType
 * code and one key field onto the shared model MD, calls Scalar() and turns its result into a
 * bool. Only the code (1, 2 or 3) and the field differ between them. The written values remain on
 * MD afterwards.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_PublishGroup 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PublishGroup : BLL_OB<MD_BaseInfo_PublishGroup, DAL_BaseInfo_PublishGroup>
    {
        /// <summary>
        /// 指定的出版社代码能否删除，当有书籍使用该出版社代码时，不能删除
        /// </summary>
        /// <param name="publishgroupid">出版社编号</param>
        /// <returns></returns>
        public bool CanDel(int publishgroupid)
        {
            // The test is inverted here: deletion is allowed only when Scalar() returns null for
            // this id under code 3.
            MD.CmdType = 3;
            MD.publishGroupID = publishgroupid;
            return Scalar() == null;
        }

        /// <summary>
        /// 指定出版社代码是否已存在
        /// </summary>
        /// <param name="publishgroupname">出版社名称</param>
        /// <returns></returns>
        public bool ExistsPublishGroupName(string publishgroupname)
        {
            MD.CmdType = 2;
            MD.publishGroupName = publishgroupname;
            // The name check uses code 2 and is true for any non-null scalar.
            return Scalar() != null;
        }

        public bool ExistPublishGroupID(int publishgroupid)
        {
            // This uses the same publishGroupID field as CanDel but code 1, so the two calls
            // differ only in CmdType.
            MD.CmdType = 1;
            MD.publishGroupID = publishgroupid;
            return Scalar() != null;
        }
    }
}
