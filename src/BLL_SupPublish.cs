/*
 * Business object for MD_SupPublish that adds a second model, exposed through mdTask, and passes
 * named-dataset requests with their parameter pairs straight to the static
 * DAL_SupPublish.GetOtherDataTable.
 */
using System.Data;
using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 检订单逻辑接口层
    /// </summary>
    public class BLL_SupPublish :BLL_OB<MD_SupPublish,DAL_SupPublish>
    {
        private MD_SupPublish MDTask = new MD_SupPublish();
        public MD_SupPublish mdTask
        {
            get { return MDTask; }
            set { MDTask = value; }
        }

        /// <summary>
        /// 取其它数据集
        /// </summary>
        /// <param name="tn">数据集名</param>
        /// <param name="parms">参数对</param>
        /// <returns></returns>
        public DataTable GetOtherDataTable(string tn, string[] parms)
        {
            return DAL_SupPublish.GetOtherDataTable(tn, parms);
        }
    }
}
