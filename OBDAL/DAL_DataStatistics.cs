using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_DataStatistics : DAL_OB<MD_DataStatistics>
    {
        /// <summary>The data set named tn (see DAL_OtherDataTable).</summary>
        public static DataTable GetOtherDataTable(string tn, string[] parms)
        {
            return DAL_OtherDataTable.Get(tn, parms);
        }

        public override DataTable GetDataTable(MD_DataStatistics md)
        {
            switch (md.CmdType)
            {
                case 0: // the suppliers' book-data tasks and their books by supplier and data date: the task, else the date or range (none: every date); the caller's condition (BgnTime) appended
                    string date = md.bookDate ?? "";
                    object args = new { md.taskID, bgn = date.Length >= 6 ? date.Substring(0, 6) : "", end = date.Length == 13 ? date.Substring(7, 6) : date };
                    return DAL_GlbVar.GetDataTable(@"SELECT SupID, BookDate, COUNT(*) AS TaskCount, SUM(BookNum) AS BookNum, SUM(UpdateNum) AS UpdateNum,
                        SUM(NewNum) AS NewNum, SUM(ErrorNum) AS ErrorNum FROM LoadData_Task
                        WHERE (@taskID <> 0 AND sysId = @taskID OR @taskID = 0 AND (@bgn = '' OR BookDate BETWEEN @bgn AND @end)) " + md.sqlCondition + @"
                        GROUP BY SupID, BookDate ORDER BY SupID, BookDate", args);
            }
            return base.GetDataTable(md);
        }
    }
}
