/*
 * Runs a data-extraction task. It queries book rows into MD.Buffer, inserts the task record, then
 * sends the collected BookIDs to Insert in batches of 1000 as a comma list, and finally calls
 * Delete. Each stage is reported through the Progress callback.
 */
using OBDAL._02DataStandard.SubjectKind;
using OBModel._02DataStandard.SubjectKind;
using System;
using System.Data;

namespace PELTEZO._02DataStandard.SubjectKind
{
    /// <summary>
    /// 功能描述：数据提取任务表 业务逻辑类
    /// </summary>
    public class BLL_ProjectBookExtract : BLL_OB<MD_ProjectBookExtract, DAL_ProjectBookExtract>
    {
        #region 提取数据
        public delegate void Progress(int cur, int max, string msg);

        public void Extract(Progress fun)
        {
            fun(0, 0, "正在查询数据");
            MD.CmdType = 1;
            MD.Buffer = GetDataTable(MD);
            fun(0, 0, "正在插入任务数据");
            MD.CmdType = 1;
            Insert(MD);
            // The list starts with the placeholder 0 so every id can be appended with a leading
            // comma; ids 7 and 9 give "0,7,9".
            MD.BookIDs = "0";
            int batchCount = 0;
            int cur = 0;
            int max = MD.Buffer.Rows.Count;
            foreach (DataRow dr in MD.Buffer.Rows)
            {
                batchCount++;
                cur++;
                MD.BookIDs += "," + dr["BookID"].ToString();
                if (batchCount >= 1000)
                {
                    fun(cur, max, "正在提取书目信息");
                    MD.CmdType = 2;
                    Insert(MD);
                    MD.BookIDs = "0";
                    batchCount = 0;
                }
            }
            // Sends the last partial batch; 2500 rows are inserted as batches of 1000, 1000 and
            // 500.
            if (batchCount > 0)
            {
                MD.CmdType = 2;
                Insert(MD);
            }
            MD.CmdType = 1;
            Delete(MD);
            fun(cur, max, "提取完成！");
        }
        #endregion
    }
}
