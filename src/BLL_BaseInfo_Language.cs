/*
 * Language business logic on BLL_OB that adds one name-existence check built on the shared model
 * MD and the inherited Scalar().
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_Language 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_Language : BLL_OB<MD_BaseInfo_Language, DAL_BaseInfo_Language>
    {
        /// <summary>
        /// 指定语种名称是否已存在
        /// </summary>
        /// <param name="languageName">语种名称</param>
        /// <returns></returns>
        public bool ExistsPaperName(string languageName)
        {
            // CmdType and languageName are written onto the shared MD before Scalar() runs, and
            // both values stay on MD after the call returns.
            MD.CmdType = 1;
            MD.languageName = languageName;
            // Any non-null scalar counts as a match, and a null result gives false.
            return Scalar() != null;
        }
    }
}
