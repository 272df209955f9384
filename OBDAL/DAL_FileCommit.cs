using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>Suppliers' data tasks (FileCommit_Task) with their files on the server (FileCommit_File), and the "new books of this week not arrived" notices (FileCommit_NNB).</summary>
    public class DAL_FileCommit : DAL_OB<MD_FileCommit>
    {
        /// <summary>This week as yyyyWW.</summary>
        private const string Week = "CAST(strftime('%Y%W', 'now', 'localtime') AS INT)";

        public override object Scalar(MD_FileCommit md)
        {
            switch (md.CmdType)
            {
                case 1: // the server folder of the suppliers' files
                    return DAL_GlbVar.Scalar("SELECT ControlValue FROM Sys_ControlInfo WHERE ControlID = 101 AND SysID = 1", md);
                case 2: // the supplier's tasks and notices of this week that stand
                    return DAL_GlbVar.Scalar(@"SELECT (SELECT COUNT(*) FROM FileCommit_Task WHERE supId = @supId AND StatusID <> 999
                        AND CAST(strftime('%Y%W', CommitTime) AS INT) = " + Week + @")
                        + (SELECT COUNT(*) FROM FileCommit_NNB WHERE supId = @supId AND IsCancel = 0 AND WeekDate = " + Week + ")", md);
                case 3: // the task just saved
                    return DAL_GlbVar.Scalar("SELECT last_insert_rowid()", md);
                case 5: // the columns of the supplier's last task
                    return DAL_GlbVar.Scalar("SELECT IFNULL((SELECT FieldIds FROM FileCommit_Task WHERE supId = @supId ORDER BY sysId DESC LIMIT 1), '')", md);
                case 6: // the columns of the task
                    return DAL_GlbVar.Scalar("SELECT IFNULL((SELECT FieldIds FROM FileCommit_Task WHERE sysId = @sysId), '')", md);
            }
            return null;
        }

        public override DataTable GetDataTable(MD_FileCommit md)
        {
            switch (md.CmdType)
            {
                case 2: // the supplier's tasks
                    return DAL_GlbVar.GetDataTable(@"SELECT sysId, FileNames, FileExt, FileNum, FileSize, StatusID, ProphaseRemark, CommitTime
                        FROM FileCommit_Task WHERE supId = @supId ORDER BY sysId DESC", md);
            }
            return null;
        }

        public override int Insert(MD_FileCommit md)
        {
            switch (md.CmdType)
            {
                case 1: // the task
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO FileCommit_Task (supId, FileNames, FileExt, FileNum, FileByte, FileSize, StatusID, ProphaseRemark, CommitTime)
                        VALUES (@supId, @fileNames, @fileExt, @fileNum, @fileByte, @fileSize, 0, @prophaseRemark, datetime('now', 'localtime'))", md);
                case 2: // one file stored on the server
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO FileCommit_File (sysId, FileID, FileExt) VALUES (@sysId, @fileId, @fileExt)", md);
                case 4: // the notice
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO FileCommit_NNB (supId, WeekDate, IsCancel) VALUES (@supId, " + Week + ", 0)", md);
                case 5: // the notice's description
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_NNB SET Descr = @prophaseRemark WHERE supId = @supId AND IsCancel = 0 AND WeekDate = " + Week, md);
            }
            return 0;
        }

        public override int Update(MD_FileCommit md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's status
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_Task SET StatusID = @statusID, ProphaseRemark = @prophaseRemark WHERE sysId = @sysId", md);
                case 2: // the notice is cancelled
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_NNB SET IsCancel = 1 WHERE supId = @supId AND WeekDate = " + Week, md);
                case 3: // the task is cancelled
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_Task SET StatusID = 999 WHERE sysId = @sysId AND supId = @supId", md);
            }
            return 0;
        }
    }
}
