/*
 * Answers existence checks through the inherited MD model and Scalar query. Each method sets
 * CmdType to pick the query (1, 2 or 3), puts the id, name or value into MD, and tests whether
 * Scalar returns null. CanDel is true when nothing is found. The two Exists methods are true when
 * something is. MD is shared, so each call overwrites the settings left by the previous one.
 */
using OBModel._01DataTecDtp.ParamsSetting;
using OBDAL._01DataTecDtp.ParamsSetting;

namespace PELTEZO._01DataTecDtp.ParamsSetting
{
    public class BLL_PreEnterInvalidChar : BLL_OB<MD_PreEnterInvalidChar, DAL_PreEnterInvalidChar>
    {
        #region 存在性判断
        /// <summary>
        /// 是否可以删除
        /// </summary>
        /// <param name="preimportId"></param>
        /// <returns></returns>
        public bool CanDel(int preimportId)
        {
            this.MD.CmdType = 1;
            this.MD.id = preimportId;
            return this.Scalar() == null;
        }

        /// <summary>
        /// 存在导入名
        /// </summary>
        /// <param name="preimporName"></param>
        /// <returns></returns>
        public bool ExistspreimporName(string preimporName)
        {
            this.MD.CmdType = 2;
            this.MD.name = preimporName;
            return this.Scalar() != null;
        }

        /// <summary>
        /// 是否存在字符
        /// </summary>
        /// <param name="preimporValue"></param>
        /// <returns></returns>
        public bool ExistpreimporValue(string preimporValue)
        {
            this.MD.CmdType = 3;
            this.MD.value = preimporValue;
            return this.Scalar() != null;
        }
        #endregion
    }
}
