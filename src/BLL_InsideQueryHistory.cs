/*
 * Backs the task-history page. LoadBegin fetches a DataSet for the model passed in and puts an
 * "all" row at the top of each of its first 14 tables. The remaining methods set TaskID and a
 * CmdType on MD and then update, read a flag, or delete.
 */
using System;
using System.Data;

using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 库内查询 - 任务历史查询
	/// </summary>
	public class BLL_InsideQueryHistory:BLL_OB<MD_InsideQueryHistory,DAL_InsideQueryHistory>
	{	
        /// <summary>
        /// 页面LOAD事件所触发的Sql
        /// </summary>
        public DataSet LoadBegin(MD_InsideQueryHistory t)
        {
            DataSet myDataSet = this.GetDataSet(t);

            // Expects at least 14 tables, since fewer makes Tables[i] throw. Any tables beyond the
            // fourteenth are left as they are.
            for (int i = 0; i < 14; i++)
            {
                DataRow dr = myDataSet.Tables[i].NewRow();

                for (int j = 0; j < myDataSet.Tables[i].Columns.Count; j++)
                {
                    if (myDataSet.Tables[i].Columns[j].DataType == Type.GetType("System.String"))
                    {
                        dr[j] = "全部";
                    }
                    else
                    {
                        dr[j] = -1;
                    }
                }

                // The placeholder row holds "全部" in string columns and -1 in all others, and is
                // inserted at index 0.
                myDataSet.Tables[i].Rows.InsertAt(dr, 0);

                // Only the first row whose last column reads as empty gets a space, and then the
                // loop stops. The inserted row never matches because its last cell holds "全部" or
                // -1.
                for (int j = 0; j < myDataSet.Tables[i].Rows.Count; j++)
                {
                    if (myDataSet.Tables[i].Rows[j][myDataSet.Tables[i].Columns.Count - 1].ToString() == "")
                    {
                        myDataSet.Tables[i].Rows[j][myDataSet.Tables[i].Columns.Count - 1] = " ";
                        break;
                    }
                }
            }

            return myDataSet;
        }

		public int UpdateCallCount(int TaskID)
		{
			MD.TaskID = TaskID;

			MD.CmdType = 1;

			return this.UpDate();
		}

		public bool DelInfo(int TaskID)
		{
			MD.TaskID = TaskID;

			MD.CmdType = 2;

            // A non-zero numeric Cnt gives true and zero gives false. An empty result makes
            // Rows[0] throw.
            return Convert.ToBoolean(this.GetDataTable().Rows[0]["Cnt"]);
		}

		public void DelUserInfo(int TaskID)
		{
			MD.TaskID = TaskID;

			// Uses the same CmdType 1 as UpdateCallCount, but the request goes through Delete.
			MD.CmdType = 1;

			this.Delete();
		}
		
	}
}
