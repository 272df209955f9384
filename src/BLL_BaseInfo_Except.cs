using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 负向分类
    /// </summary>
    public class BLL_BaseInfo_Except : BLL_OB<MD_BaseInfo_Except, DAL_BaseInfo_Except>
    {
        /// <summary>
        /// 是否可删除负向分类
        /// </summary>
        /// <param name="exceptID"></param>
        /// <returns></returns>
        public bool CanDel(int exceptID)
        {
            // CmdType 3 looks for references to this ID; deletion is allowed only when none is
            // found, that is a null scalar.
            MD.CmdType = 3;
            MD.exceptID = exceptID;
            return this.Scalar() == null;
        }

        /// <summary>
        /// 判断是否存在负向分类或正向分类的名称
        /// </summary>
        /// <param name="exceptName"></param>
        /// <returns></returns>
        public bool ExistsExceptName(string exceptName)
        {
            // A non-null scalar means the name is taken.
            MD.CmdType = 2;
            MD.exceptName = exceptName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在负向分类
        /// </summary>
        /// <param name="exceptID"></param>
        /// <returns></returns>
        public bool ExistExceptID(int exceptID)
        {
            // A non-null scalar means the ID exists.
            MD.CmdType = 1;
            MD.exceptID = exceptID;
            return this.Scalar() != null;
        }
    }
}
