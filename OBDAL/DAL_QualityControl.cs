using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>The files uploaded for a bookstore group's submissions (DataUrge_File of DataUrge_Task).</summary>
    public class DAL_QualityControl : DAL_OB<MD_QualityControl>
    {
        public override DataTable GetDataTable(MD_QualityControl md)
        {
            switch (md.CmdType)
            {
                case 21: // the files of the group's submissions of the sale date; SalesRoomID is the file's sales room (0 shared)
                    return DAL_GlbVar.GetDataTable(@"SELECT DISTINCT f.FileSalesRoomID AS SalesRoomID, f.SourceFileName, f.sysId AS SysID, f.FileID, f.FileExt
                        FROM DataUrge_File f JOIN DataUrge_Task t ON t.sysId = f.sysId
                        WHERE t.GroupID = @SalesRoomGroupID AND t.SaleDate = @SaleDate AND t.SysDataType = @SysDataType AND t.TaskStatusID = 20
                        ORDER BY f.sysId, f.FileID", md);
            }
            return null;
        }
    }
}
