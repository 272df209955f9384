/*
 * Checks that a list of import headers contains each required column (ISBN, 书名, 定价). It compares
 * against Field_Cn and returns the missing names as a comma-separated string, where an empty
 * string means all of them are present.
 */
using System;
using System.Collections.Generic;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 进货记录验证列
    /// </summary>
    public class OBCols
    {
        public OBCols()
        {
            NeedColList = new List<string>();
            NeedColList.Add("ISBN");
            NeedColList.Add("书名");
            NeedColList.Add("定价");
        }

        /// <summary>
        /// 必须存在的ob列
        /// </summary>
        private List<string> NeedColList;

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="src">来源列集合</param>
        /// <returns></returns>
        public String NotExistsNeedCol(List<MD_DataPreEnter.HeaderInfo> src)
        {
            string msg="";
            foreach (var item in NeedColList)
            {
                bool exists = false;
                foreach (var col in src)
                {
                    // Both sides are upper-cased, so the match ignores case and isbn matches ISBN.
                    if (col.Field_Cn.ToUpper() == item.ToUpper())
                    {
                        exists = true;
                        break;
                    }
                }
                if (!exists)
                {
                    msg += item + ",";
                }
            }
            // Trims the trailing comma. If only ISBN is present, msg becomes 书名,定价, after starting
            // as 书名,定价, with the comma at the end.
            if (msg != "")
                msg = msg.Substring(0, msg.Length - 1);
            return msg;
        }

        /// <summary>
        /// 校验OB系统存在的列
        /// </summary>
        /// <param name="src"></param>
        /// <returns></returns>
        public String NotExistsOBCol(List<MD_DataPreEnter.HeaderInfo> src)
        {
            string msg = "";

            return msg;
        }

    }
}
