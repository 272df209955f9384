using System;
using System.Data;
using System.Globalization;
using OBModel;

namespace OBDAL
{
    /// <summary>
    /// Pre-entry of suppliers' book-data files: the settings (replace and delete rules, the OB fields
    /// of Sys_FieldInfo with their lengths, the Excel column rules, recommend levels), the supplier's
    /// task (FileCommit_Task) and the entered values (PreEnter_Data, one row a cell).
    /// </summary>
    public class DAL_DataPreEnter : DAL_OB<MD_DataPreEnter>
    {
        public override DataSet GetDataSet(MD_DataPreEnter md)
        {
            switch (md.CmdType)
            {
                case 1: // the settings, by position: [0] replace, [1] delete, [2] OB fields, [3] column rules, [4] (read by nobody), [5] columns to remove
                    return DAL_GlbVar.GetDataSet(@"SELECT fieldname_cn, SupId, ReplaceTypeID, old_string, Replace_string FROM PreEnter_StringReplace WHERE SupId IN (-1, @supId);
                        SELECT SupId, DelCondition FROM PreEnter_DeleteCondition WHERE SupId IN (-1, @supId);
                        SELECT f.ID, f.FieldName_Cn, f.FieldName_En, CAST(f.field_type AS INT) AS Field_Type, f.IsOption, IFNULL(l.Field_Len, 0) AS Field_Len
                            FROM Sys_FieldInfo f LEFT JOIN PreEnter_FieldLen l ON l.ID = f.ID;
                        SELECT IsAppend, SourceColName, StandardColName, StrAppend FROM PreEnter_ExcelColSetting;
                        SELECT NULL AS Unused WHERE 0;
                        SELECT SourceColName FROM PreEnter_ExcelColRemove", md);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_DataPreEnter md)
        {
            switch (md.CmdType)
            {
                case 6: // the supplier's recommend levels
                    return DAL_GlbVar.GetDataTable("SELECT RecommendLevelSrc, RecommendLevelID FROM PreEnter_RecommendLevel WHERE SupId = @supId", md);
                case 11: // the stage of the automatic pre-entry that took the task
                    return DAL_GlbVar.GetDataTable("SELECT PreEnterStage AS StatusID FROM FileCommit_Task WHERE sysId = @sysId AND PreEnterStage IS NOT NULL", md);
            }
            return base.GetDataTable(md);
        }

        public override object Scalar(MD_DataPreEnter md)
        {
            switch (md.CmdType)
            {
                case 9: // the supplier's task is there
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM FileCommit_Task WHERE sysId = @sysId AND supId = @supId", md);
                case 2: // the task's state and counts, onto the model
                    DataTable dt = DAL_GlbVar.GetDataTable("SELECT IFNULL(StatusID, 0), IFNULL(Breed, 0), IFNULL(FieldNum, 0) FROM FileCommit_Task WHERE sysId = @sysId", md);
                    DataRow row = dt.Rows.Count == 0 ? null : dt.Rows[0];
                    md.sysIdState = row == null ? 0 : Convert.ToInt32(row[0]);
                    md.breed = row == null ? 0 : Convert.ToInt32(row[1]);
                    md.fieldNum = row == null ? 0 : Convert.ToInt32(row[2]);
                    return md.sysIdState;
            }
            return base.Scalar(md);
        }

        public override int Update(MD_DataPreEnter md)
        {
            switch (md.CmdType)
            {
                case 3: // the OB fields the task's file carries
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE FileCommit_Task SET FieldIds = @fieldIds, FieldNum = @fieldNum WHERE sysId = @sysId", md);
                case 2: // the file's task is pre-entered: its titles counted
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE FileCommit_Task SET StatusID = 600, UserID = @userId, EnterTime = datetime('now', 'localtime'),
                        Breed = (SELECT COUNT(*) FROM (SELECT DISTINCT FileName, RowNo FROM PreEnter_Data WHERE sysId = @SysId)) WHERE sysId = @SysId",
                        new { md.fileDetail.SysId, md.userId });
            }
            return base.Update(md);
        }

        public override int Insert(MD_DataPreEnter md)
        {
            switch (md.CmdType)
            {
                case 3: // the file's checked rows, a value for each column under the field's English name
                    MD_DataPreEnter.FileDetailInfo file = md.fileDetail;
                    int count = 0;
                    using (var tran = DAL_GlbVar.Conn.BeginTransaction())
                    {
                        for (int r = 0; r < file.Dt_ExcelDetail.Rows.Count; r++)
                        {
                            foreach (DataColumn col in file.Dt_ExcelDetail.Columns)
                            {
                                MD_DataPreEnter.HeaderInfo h = file.Headers.Find(x => string.Equals(x.Field_Cn, col.ColumnName, StringComparison.OrdinalIgnoreCase));
                                object value = file.Dt_ExcelDetail.Rows[r][col];
                                DAL_GlbVar.ExecuteNonQuery("INSERT INTO PreEnter_Data (sysId, FileName, RowNo, FieldName_En, Value) VALUES (@SysId, @FileName, @RowNo, @Field, @Value)",
                                    new { file.SysId, FileName = System.IO.Path.GetFileName(file.FileName), RowNo = r, Field = h == null ? col.ColumnName : h.Field_En, Value = value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture) });
                            }
                            count++;
                        }
                        tran.Commit();
                    }
                    return count;
            }
            return base.Insert(md);
        }
    }
}
