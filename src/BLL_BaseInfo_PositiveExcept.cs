/*
 * Checks for incomplete or inaccurate categories by name (CmdType 2) or by number (CmdType 1).
 * Each check sets MD and then treats a non-null Scalar result as a match.
 */
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 不完整不准确分类
    /// </summary>
    public class BLL_BaseInfo_PositiveExcept : BLL_OB<MD_BaseInfo_PositiveExcept, DAL_BaseInfo_PositiveExcept>
    {
        /// <summary>
        /// 判断是否存在不完整不准确分类的名称
        /// </summary>
        /// <param name="positiveExceptName"></param>
        /// <returns></returns>
        public bool ExistsPositiveExceptName(string positiveExceptName)
        {
            MD.CmdType = 2;
            MD.positiveExceptName = positiveExceptName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在不完整不准确分类
        /// </summary>
        /// <param name="positiveExceptID"></param>
        /// <returns></returns>
        public bool ExistsPositiveExceptNum(int positiveExceptID)
        {
            MD.CmdType = 1;
            // The positiveExceptID argument is stored in the positiveExceptNum field.
            MD.positiveExceptNum = positiveExceptID;
            return this.Scalar() != null;
        }
    }
}
