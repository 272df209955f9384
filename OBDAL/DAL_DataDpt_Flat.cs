using System;
using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>The data department's side of the suppliers' tasks (FileCommit_Task, FileCommit_File, FileCommit_NNB, PreEnter_Data).</summary>
    public class DAL_DataDpt_Flat : DAL_OB<MD_DataDpt_Flat>
    {
        public override DataTable GetDataTable(MD_DataDpt_Flat md)
        {
            switch (md.CmdType)
            {
                case MD_DataDpt_Flat.Dt_Sup_Remark: // the descriptions of the suppliers' notices that stand
                    return DAL_GlbVar.GetDataTable("SELECT supId, WeekDate, Descr FROM FileCommit_NNB WHERE IsCancel = 0 AND IFNULL(Descr, '') <> '' ORDER BY WeekDate DESC, supId", md);
                case MD_DataDpt_Flat.Dt_Files_Qry: // the task's files
                    return DAL_GlbVar.GetDataTable("SELECT FileID, FileExt FROM FileCommit_File WHERE sysId = @sysId ORDER BY FileID", md);
            }
            return null;
        }

        public override int Delete(MD_DataDpt_Flat md)
        {
            switch (md.CmdType)
            {
                case MD_DataDpt_Flat.Del_BySysId: // the task's state; set back to 100 (删除预入库数据), its pre-entered cells go too
                    int count = DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_Task SET StatusID = @stateId WHERE sysId = @sysId AND supId = @supId", md);
                    if (count > 0 && md.stateId == 100)
                        DAL_GlbVar.ExecuteNonQuery("DELETE FROM PreEnter_Data WHERE sysId = @sysId", md);
                    return count;
            }
            return 0;
        }

        public override int Update(MD_DataDpt_Flat md)
        {
            switch (md.CmdType)
            {
                case MD_DataDpt_Flat.Up_FileState: // downloaded: a committed task is ready for the pre-entry (100)
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE FileCommit_Task SET DownUserID = @userId, DownTime = datetime('now', 'localtime'),
                        StatusID = CASE WHEN StatusID < 100 THEN 100 ELSE StatusID END WHERE sysId = @sysId", md);
            }
            return 0;
        }

        public override MD_DataDpt_Flat GetModel(MD_DataDpt_Flat md)
        {
            md.supCommitCount = Convert.ToInt32(DAL_GlbVar.Scalar("SELECT COUNT(*) FROM FileCommit_Task WHERE sysId = @sysId AND supId = @supId", md));
            return md;
        }
    }
}
