/*
 * Zone-level business logic that adds three lookups to BLL_OB, operating on the zonelevelID and
 * zonelevel fields despite the method names. Each lookup sets a CmdType code on the shared MD,
 * calls Scalar() and returns a bool. CanDel is true on null, and the other two are true on
 * non-null.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_ZoneLevelInfo 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_ZoneLevelInfo : BLL_OB<MD_BaseInfo_ZoneLevelInfo, DAL_BaseInfo_ZoneLevelInfo>
    {
        /// <summary>
        /// 指定的出版分区代码能否删除，当有成员地点使用该出版分区代码时，不能删除
        /// </summary>
        /// <param name="zonelevelid">出版分区编号</param>
        /// <returns></returns>
        public bool CanDel(int zonelevelid)
        {
            MD.CmdType = 3;
            MD.zonelevelID = zonelevelid;
            // A null scalar under code 3 is the only case that allows deletion.
            return Scalar() == null;
        }

        /// <summary>
        /// 指定出版分区代码是否已存在
        /// </summary>
        /// <param name="zonelevelname">出版分区名称</param>
        /// <returns></returns>
        public bool ExistsPublishGroupName(string zonelevelname)
        {
            MD.CmdType = 2;
            // The name argument is written into the zonelevel field, not zonelevelID.
            MD.zonelevel = zonelevelname;
            return Scalar() != null;
        }

        public bool ExistPublishGroupID(int zonelevelid)
        {
            // This is the same zonelevelID field as CanDel, distinguished only by code 1.
            MD.CmdType = 1;
            MD.zonelevelID = zonelevelid;
            return Scalar() != null;
        }
    }
}
