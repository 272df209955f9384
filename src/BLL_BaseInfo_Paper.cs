using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 纸张类型
    /// </summary>
    public class BLL_BaseInfo_Paper : BLL_OB<MD_BaseInfo_Paper, DAL_BaseInfo_Paper>
    {
        /// <summary>
        /// 是否可删除纸张类型
        /// </summary>
        /// <param name="paperID">纸张类型ID</param>
        /// <returns></returns>
        public bool CanDel(int paperID)
        {
            // CmdType 3 looks for uses of this paper type; a null scalar means it can be deleted.
            MD.CmdType = 3;
            MD.paperID = paperID;
            return Scalar() == null;
        }

        /// <summary>
        /// 是否存在纸张类型
        /// </summary>
        /// <param name="paperName">纸张类型名称</param>
        /// <returns></returns>
        public bool ExistsPaperName(string paperName)
        {
            // A non-null scalar means the paper name already exists.
            MD.CmdType = 2;
            MD.paperName = paperName;
            return Scalar() != null;
        }

        /// <summary>
        /// 是否存在纸张类型
        /// </summary>
        /// <param name="paperID"></param>
        /// <returns></returns>
        public bool ExistPaperID(int paperID)
        {
            // CmdType 1 checks by ID; a non-null scalar means it exists.
            MD.CmdType = 1;
            MD.paperID = paperID;
            return Scalar() != null;
        }
    }
}
