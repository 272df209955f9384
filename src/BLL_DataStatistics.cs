/*
 * Checks statistics query input before handing it to the shared base query, and passes
 * named-dataset requests with their parameter pairs straight to the data layer's static method.
 */
using System;
using System.Data;
using OBModel;
using OBDAL;
using PELTEZO;
using CommonLib;

namespace PELTEZO
{
    public class BLL_DataStatistics : BLL_OB<MD_DataStatistics, DAL_DataStatistics>
    {
        /// <summary>
        /// 取其它数据集
        /// </summary>
        /// <param name="tn">数据集名</param>
        /// <param name="parms">参数对</param>
        /// <returns></returns>
        public DataTable GetOtherDataTable(string tn, string[] parms)
        {
            return DAL_DataStatistics.GetOtherDataTable(tn, parms);
        }
        public override DataTable GetDataTable(MD_DataStatistics mdt)
        {
            // A taskID of 0 means a query by date. bookDate is required unless submitTimeChk is
            // set, and a bookDate that is given must be 6 or 13 characters long. A length of 8,
            // for example, is rejected before the database is queried.
            if (mdt.taskID == 0)//按日期查询
            {
                if (!mdt.submitTimeChk)
                {
                    if(mdt.bookDate.Length==0){
                        throw new Exception("请输入数据日期！");
                    }
                }
                if(mdt.bookDate.Length>0)
                {
                    if (mdt.bookDate.Length!=6 
                        && mdt.bookDate.Length!=13)
                    {
                        throw new Exception("数据日期不正确！");
                    }
                }
            }
            return base.GetDataTable(mdt);
        }
    }
}
