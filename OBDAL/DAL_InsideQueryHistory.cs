using System.Data;
using System.Linq;
using OBModel;

namespace OBDAL
{
    /// <summary>库内查询 - 任务历史查询</summary>
    public class DAL_InsideQueryHistory : DAL_OB<MD_InsideQueryHistory>
    {
        /// <summary>The number of pickers on the history page.</summary>
        private const int FilterCount = 14;

        /// <summary>The items of each picker of the history page, one table for each, in the order of FilterNo.</summary>
        public override DataSet GetDataSet(MD_InsideQueryHistory md)
        {
            return DAL_GlbVar.GetDataSet(string.Join(";", Enumerable.Range(1, FilterCount).Select(i =>
                "SELECT ItemID, ItemName FROM InsideQry_HistoryFilter WHERE FilterNo = " + i + " ORDER BY ItemID")), md);
        }

        public override int Update(MD_InsideQueryHistory md)
        {
            switch (md.CmdType)
            {
                case 1: // the task was called once more
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE InsideQry_Main SET CallCount = IFNULL(CallCount, 0) + 1 WHERE TaskID = @TaskID", md);
            }
            return base.Update(md);
        }

        public override DataTable GetDataTable(MD_InsideQueryHistory md)
        {
            switch (md.CmdType)
            {
                case 2: // whether the task is the logged-in user's own, so that he may delete it
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(*) AS Cnt FROM InsideQry_Main WHERE TaskID = @TaskID AND UserID = @UserID",
                        new { md.TaskID, UserID = DAL_GlbVar.UserInfo.UserID_09 });
            }
            return base.GetDataTable(md);
        }

        public override int Delete(MD_InsideQueryHistory md)
        {
            switch (md.CmdType)
            {
                case 1: // the logged-in user's task and its conditions
                    return DAL_GlbVar.ExecuteNonQuery(@"DELETE FROM InsideQry_Condition WHERE TaskID IN (SELECT TaskID FROM InsideQry_Main WHERE TaskID = @TaskID AND UserID = @UserID);
                        DELETE FROM InsideQry_Main WHERE TaskID = @TaskID AND UserID = @UserID", new { md.TaskID, UserID = DAL_GlbVar.UserInfo.UserID_09 });
            }
            return base.Delete(md);
        }
    }
}
