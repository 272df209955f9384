/*
 * Queries and batch-updates detection data through one shared MD_DataDetect model, setting its
 * CmdType before each base-class call.
 */
using System.Data;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// BLL_DataDetect 的摘要说明
    /// </summary>
    public class BLL_DataDetect : BLL_OB<MD_DataDetect,OBDAL.DAL_DataDetect>
    {
        private MD_DataDetect Task = new MD_DataDetect();
        public MD_DataDetect _task
        {
            get { return this.Task; }
            set { this.Task = value; }
        }

        public static DataSet GetBaseInfo()
        {
            return OBDAL.DAL_GlbFunc.GetBaseInfo(new string[] { "6", "9" }, new string[] { "", "" });
        }

        /// <summary>
        /// Queries with CmdType 1, storing the book date as text and the supplier id on the shared
        /// model.
        /// </summary>
        public DataTable GetSysIds(int bookdate, int supid)
        {
            Task.bookDate = bookdate.ToString();
            Task.supId = supid;
            Task.CmdType = 1;
            return GetDataTable(Task);
        }

        public void UpBat(string field, int flag)
        {
            Task.CmdType = 3;
            Task.batFlag = flag;
            Task.field = field;
            if (Task.bookIds.Length > 0)
            {
                // Drops the last character of the accumulated ids before the CmdType 3 update,
                // e.g. "1,2,3," becomes "1,2,3"; with empty ids no update runs.
                Task.bookIds = Task.bookIds.Substring(0, Task.bookIds.Length - 1);
                UpDate(Task);
            }
            // Cleared whether or not an update ran, so the next batch starts from an empty id
            // list.
            Task.bookIds = "";
        }
    }
}
