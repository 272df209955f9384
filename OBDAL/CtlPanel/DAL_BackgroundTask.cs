using System.Data;
using OBModel.CtlPanel;
using OBModel.DataEnter;

namespace OBDAL.CtlPanel
{
    /// <summary>
    /// Background tasks (Sys_BackgroundTask) and the user's system messages. The tasks' bodies were the
    /// database server's own procedures, which this code has not: a run and its end are recorded on the task's row.
    /// </summary>
    public class DAL_BackgroundTask : DAL_OB<MD_BackgroundTask>
    {
        public override DataTable GetDataTable(MD_BackgroundTask md)
        {
            switch (md.CmdType)
            {
                case (int)MD_Cmd.SelectBy: // the task's kind and last start
                    return DAL_GlbVar.GetDataTable("SELECT TypeID, StartTime FROM Sys_BackgroundTask WHERE BackgroundTaskID = @BackgroundTaskID", md);
                case (int)MD_Cmd.UpDateBy: // the user's unread messages, marked read
                    DataTable dt = DAL_GlbVar.GetDataTable("SELECT ID, MessageBody FROM Sys_Message WHERE ToUserID = @UserID AND IsRead = 0 ORDER BY ID", md);
                    if (dt.Rows.Count > 0)
                        DAL_GlbVar.ExecuteNonQuery("UPDATE Sys_Message SET IsRead = 1 WHERE ToUserID = @UserID AND IsRead = 0 AND ID <= @lastID",
                            new { md.UserID, lastID = dt.Rows[dt.Rows.Count - 1]["ID"] });
                    return dt;
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_BackgroundTask md)
        {
            switch (md.CmdType)
            {
                case (int)MD_Cmd.Update: // run the task
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE Sys_BackgroundTask SET Sender = @Sender, UserName = @UserName, ProcedureParams = @ProcedureParams,
                        StartTime = datetime('now', 'localtime'), EndTime = NULL WHERE BackgroundTaskID = @BackgroundTaskID", md);
                case (int)MD_Cmd.Delete: // end the task
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE Sys_BackgroundTask SET UserName = @UserName, EndTime = datetime('now', 'localtime')
                        WHERE BackgroundTaskID = @BackgroundTaskID", md);
            }
            return base.Update(md);
        }
    }
}
