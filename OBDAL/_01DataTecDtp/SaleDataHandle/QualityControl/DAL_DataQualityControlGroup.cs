using System.Data;
using OBModel._01DataTecDtp.SaleDataHandle.QualityControl;

namespace OBDAL._01DataTecDtp.SaleDataHandle.QualityControl
{
    /// <summary>A data station's task (CS_SalesRoomGroup), the files its sales rooms sent, its log.</summary>
    public class DAL_DataQualityControlGroup : DAL_OB<MD_DataQualityControlGroup>
    {
        public override DataTable GetDataTable(MD_DataQualityControlGroup md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's files
                    return DAL_GlbVar.GetDataTable("SELECT FileExt, SalesRoomID, FileID FROM CS_SalesRoomGroupFile WHERE sysId = @sysId ORDER BY SalesRoomID, FileID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_DataQualityControlGroup md)
        {
            switch (md.CmdType)
            {
                case 1: // a log line of the task
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO CS_SalesRoomGroupLog (sysId, LogContent, UserID, LogTime)
                        VALUES (@sysId, @WriteLogContent, @UserID_09, datetime('now', 'localtime'))",
                        new { md.sysId, md.WriteLogContent, DAL_GlbVar.UserInfo.UserID_09 });
            }
            return base.Insert(md);
        }

        public override int Update(MD_DataQualityControlGroup md)
        {
            switch (md.CmdType)
            {
                case 1: // the task's status
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE CS_SalesRoomGroup SET StatusID = @StatusID WHERE sysId = @sysId", md);
                case 2: // the sales rooms' files of the task count as valid
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE CS_SalesRoomGroupFile SET IsValid = 1 WHERE sysId = @sysId", md);
            }
            return base.Update(md);
        }
    }
}
