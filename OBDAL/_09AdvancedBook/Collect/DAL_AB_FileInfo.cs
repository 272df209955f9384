/*
 * Overrides Scalar, GetDataTable, Insert and Update, each choosing a statement by md.CmdType and
 * passing any other value to DAL_OB. The same number means different work in different methods:
 * case 1 creates a task in GetDataTable but sets its status in Update. File rows in AB_FileDetail,
 * keyed by sysId, are added through Insert case 2 and listed through GetDataTable case 6.
 */
using System.Data;
using OBModel._09AdvancedBook.Collect;

namespace OBDAL._09AdvancedBook.Collect
{
    /// <summary>Advanced-book collection tasks (AB_FileInfo) and the files stored for them (AB_FileDetail).</summary>
    public class DAL_AB_FileInfo : DAL_OB<MD_AB_FileInfo>
    {
        public override object Scalar(MD_AB_FileInfo md)
        {
            switch (md.CmdType)
            {
                case 3: // the server folder of the collected files: Sys_ControlInfo 9 (module _09)
                    // Reads a fixed row, so no value from md affects the result.
                    return DAL_GlbVar.Scalar("SELECT ControlValue FROM Sys_ControlInfo WHERE ControlID = 9 AND SysID = 1", md);
            }
            return base.Scalar(md);
        }

        public override DataTable GetDataTable(MD_AB_FileInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // a new task; gives its id
                    // Both statements run as one batch. The returned table holds only the SELECT's
                    // single cell, the rowid just assigned. CommitTime comes from the database's
                    // local clock, not from md.
                    return DAL_GlbVar.GetDataTable(@"INSERT INTO AB_FileInfo (FileNames, FileExt, FileNum, FileByte, FileSize, StatusID, ProphaseRemark, UserID, CommitTime)
                        VALUES (@FileNames, @FileExt, @FileNum, @FileByte, @FileSize, @StatusID, @ProphaseRemark, @UserID, datetime('now', 'localtime'));
                        SELECT last_insert_rowid();", md);
                case 6: // the task's files
                    return DAL_GlbVar.GetDataTable("SELECT FileID, FileExt FROM AB_FileDetail WHERE sysId = @sysId ORDER BY FileID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_AB_FileInfo md)
        {
            switch (md.CmdType)
            {
                case 2: // one file stored on the server
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO AB_FileDetail (sysId, FileID, FileExt) VALUES (@sysId, @FileId, @FileExt)", md);
            }
            return base.Insert(md);
        }

        public override int Update(MD_AB_FileInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's status
                    // ProphaseRemark is written together with StatusID, so each status change also
                    // replaces the stored remark with md's.
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE AB_FileInfo SET StatusID = @StatusID, ProphaseRemark = @ProphaseRemark WHERE sysId = @sysId", md);
                case 3: // downloaded by the user
                    // md.UserID fills DownUserID here, while GetDataTable case 1 stores it as
                    // UserID.
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE AB_FileInfo SET DownUserID = @UserID, DownTime = datetime('now', 'localtime') WHERE sysId = @sysId", md);
            }
            return base.Update(md);
        }
    }
}
