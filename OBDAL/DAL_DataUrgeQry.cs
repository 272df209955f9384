using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>
    /// Bookstore groups' submissions: the group's sales rooms (PreImport_SalesRoom) with the parameters that match files
    /// to them (PreImport_DataFilter), the plans (DataUrge_Plan), the submissions (DataUrge_Task) with their sales rooms
    /// (DataUrge_TaskRoom) and uploaded files (DataUrge_File), the logs (DataUrge_Log) and the closed days (AutoSubmitControl).
    /// A submission that failed (999) does not count as one.
    /// </summary>
    public class DAL_DataUrgeQry : DAL_OB<MD_DataUrgeQry>
    {
        private const string RoomTask = @" FROM DataUrge_Task t JOIN DataUrge_TaskRoom r ON r.sysId = t.sysId
            WHERE t.SaleDate = @SaleDate AND t.SysDataType = @SysDataType ";

        public override DataTable GetDataTable(MD_DataUrgeQry md)
        {
            switch (md.CmdType)
            {
                case 3: // the status of the sales room's last submission of the day
                    return DAL_GlbVar.GetDataTable("SELECT t.TaskStatusID" + RoomTask + "AND r.SalesRoomID = @SalesRoomID ORDER BY t.sysId DESC LIMIT 1", md);
                case 10: // the submissions of the day of the group, or of the sales room, but this one
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(DISTINCT t.sysId)" + RoomTask + "AND t.sysId <> @sysId AND IFNULL(t.TaskStatusID, 0) <> 999 AND "
                        + (md.IsGroupSubmit ? "t.GroupID = @GroupID" : "r.SalesRoomID = @SalesRoomID"), md);
                case 12: // the folder of the "传吧" files: Sys_ControlInfo 3 (module _03)
                    return DAL_GlbVar.GetDataTable("SELECT ControlValue FROM Sys_ControlInfo WHERE ControlID = 3 AND SysID = 1", md);
                case 17: // the files of the submission
                    return DAL_GlbVar.GetDataTable("SELECT DISTINCT FileID FROM DataUrge_File WHERE sysId = @sysId", md);
                case 18: // the sales room's group
                    return DAL_GlbVar.GetDataTable("SELECT SalesRoomGroupID AS GroupID FROM PreImport_SalesRoom WHERE SalesRoomID = @SalesRoomID", md);
                case 20: // the group's sales rooms, whether the day's plan has them, and how files are matched to them
                    return DAL_GlbVar.GetDataTable(@"SELECT s.SalesRoomID, s.SalesRoomName,
                        EXISTS (SELECT 1 FROM DataUrge_Plan p WHERE p.SalesRoomID = s.SalesRoomID AND p.SaleDate = @SaleDate AND p.SysDataType = @SysDataType) AS InPlan,
                        IFNULL(f.TypeID, 0) AS TypeID, IFNULL(f.FieldName, '') AS FieldName, IFNULL(f.SalesRoomParameter, '') AS SalesRoomParameter
                        FROM PreImport_SalesRoom s LEFT JOIN PreImport_DataFilter f ON f.SalesRoomID = s.SalesRoomID
                        WHERE s.SalesRoomGroupID = @GroupID ORDER BY s.SalesRoomID", md);
                case 22: // the group's submissions of the day
                    return DAL_GlbVar.GetDataTable(@"SELECT sysId FROM DataUrge_Task WHERE GroupID = @GroupID AND SaleDate = @SaleDate AND SysDataType = @SysDataType
                        AND IFNULL(TaskStatusID, 0) <> 999", md);
            }
            return null;
        }

        public override object Scalar(MD_DataUrgeQry md)
        {
            switch (md.CmdType)
            {
                case 2: // the sales rooms of the submission; without one, of the group's submissions of the day
                    return DAL_GlbVar.Scalar(@"SELECT group_concat(DISTINCT r.SalesRoomID) FROM DataUrge_TaskRoom r JOIN DataUrge_Task t ON t.sysId = r.sysId
                        WHERE t.sysId = @sysId OR (@sysId = 0 AND t.GroupID = @GroupID AND t.SaleDate = @SaleDate AND t.SysDataType = @SysDataType
                        AND IFNULL(t.TaskStatusID, 0) <> 999)", md);
                case 4: // the day has a plan
                    return DAL_GlbVar.Scalar("SELECT 1 FROM DataUrge_Plan WHERE SaleDate = @SaleDate AND SysDataType = @SysDataType LIMIT 1", md);
                case 5: // the sales room is in the plans
                    return DAL_GlbVar.Scalar("SELECT 1 FROM DataUrge_Plan WHERE SalesRoomID = @SalesRoomID AND SysDataType = @SysDataType LIMIT 1", md);
                case 6: // the day is closed
                    return DAL_GlbVar.Scalar("SELECT 1 FROM AutoSubmitControl WHERE SaleDate = @SaleDate AND IsClose = 1", md);
                case 7: // the sales room's files of the day are submitted
                    return DAL_GlbVar.Scalar("SELECT 1" + RoomTask + "AND r.SalesRoomID = @SalesRoomID AND t.TaskStatusID = 20 LIMIT 1", md);
                case 8: // the sales room is the group's
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) > 0 FROM PreImport_SalesRoom WHERE SalesRoomID = @SalesRoomID AND SalesRoomGroupID = @GroupID", md);
            }
            return null;
        }

        public override int Insert(MD_DataUrgeQry md)
        {
            switch (md.CmdType)
            {
                case 1: // a submission's error
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO DataUrge_Log (SaleDate, SalesRoomID, LogUserID, LogContent, LogTime)
                        VALUES (@SaleDate, @SalesRoomID, @LogUserID, @LogContent, datetime('now', 'localtime'))", md);
                case 2: // a sales room's files; the first starts the submission, whose id goes to sysId
                    if (md.sysId == 0)
                    {
                        DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO DataUrge_Task (GroupID, SaleDate, SysDataType) VALUES
                            (IFNULL(NULLIF(@GroupID, ''), (SELECT SalesRoomGroupID FROM PreImport_SalesRoom WHERE SalesRoomID = @SalesRoomID)), @SaleDate, @SysDataType)", md);
                        md.sysId = (int)DAL_GlbVar.Conn.LastInsertRowId;
                    }
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO DataUrge_TaskRoom (sysId, SalesRoomID, FileName, FileExt, FileByte, FileNum, FileSize, ProphaseRemark, Breed)
                        VALUES (@sysId, @SalesRoomID, @FileName, @FileExt, @FileByte, @FileNum, @FileSize, @ProphaseRemark, @Breed)", md);
                case 3: // an uploaded file of a sales room
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO DataUrge_File (sysId, SalesRoomID, FileSalesRoomID, FileID, FileExt, SourceFileName)
                        VALUES (@sysId, @SalesRoomID, @FileSalesRoomID, @FileID, @FileExt, @SourceFileName)", md);
                case 5: // an uploaded file
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO DataUrge_Log (sysId, SaleDate, SalesRoomID, LogUserID, LogContent, LogTime)
                        VALUES (@sysId, @SaleDate, @FileSalesRoomID, @LogUserID, @FileID || ' ' || @SourceFileName, datetime('now', 'localtime'))", md);
                case 7: // the sales room joins the day's plan
                    return DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO DataUrge_Plan (SalesRoomID, SaleDate, SysDataType) VALUES (@SalesRoomID, @SaleDate, @SysDataType)", md);
            }
            return 0;
        }

        public override int Update(MD_DataUrgeQry md)
        {
            switch (md.CmdType)
            {
                case 3: // the submission's status
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE DataUrge_Task SET TaskStatusID = @TaskStatusID, DataRemark = @DataRemark WHERE sysId = @sysId", md);
            }
            return 0;
        }
    }
}
