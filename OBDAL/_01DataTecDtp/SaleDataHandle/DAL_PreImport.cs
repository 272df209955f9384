using System.Data;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    /// <summary>
    /// Pre-import of a sales room's files for a sale date: its settings (PreImport_* tables of its
    /// group), its task (PreImport_Task), the staged rows (PreImport_Data), error rows
    /// (OB_InputError), non-book and discarded rows.
    /// </summary>
    public class DAL_PreImport : DAL_OB<MD_PreImport>
    {
        /// <summary>The sales room, sale date and data type of the run.</summary>
        private const string Run = " SalesRoomID = @SalesRoomID AND SaleDate = @SaleDate AND SysDataType = @SysDataType";

        public override DataTable GetDataTable(MD_PreImport md)
        {
            switch (md.CmdType)
            {
                case 1: // non-book conditions
                    return DAL_GlbVar.GetDataTable("SELECT FieldName, Value, Opt FROM PreImport_DeleteCondition", md);
                case 2: // the group's file layout
                    return DAL_GlbVar.GetDataTable(@"SELECT HasTitle, HeaderRowIndexNotSure, RadioCaption, Compart, FileExt
                        FROM PreImport_FileSet WHERE SalesRoomGroupID = @SalesRoomGroupID", md);
                case 3: // the group's field map, in the order of the file's columns
                case 6:
                    return DAL_GlbVar.GetDataTable("SELECT FieldOB, FieldSale FROM PreImport_FieldSet WHERE SalesRoomGroupID = @SalesRoomGroupID ORDER BY SortID", md);
                case 4: // replacements
                    return DAL_GlbVar.GetDataTable("SELECT Flag, Old_String, Replace_String FROM PreImport_StringReplace", md);
                case 5: // author and title rules, in order
                    return DAL_GlbVar.GetDataTable("SELECT Name, ReplaceTypeID, Value, NewString FROM PreImport_ReplaceRule ORDER BY ID", md);
                case 7: // publishers' ISBN prefixes
                    return DAL_GlbVar.GetDataTable("SELECT ValidISBN FROM PreImport_PublishISBN", md);
                case 14: // the sales room's row filter
                    return DAL_GlbVar.GetDataTable("SELECT TypeID, FieldName, SalesRoomParameter FROM PreImport_DataFilter WHERE SalesRoomID = @SalesRoomID", md);
                case 19: // the sales room's own field order
                    return DAL_GlbVar.GetDataTable("SELECT FieldOB, FieldSale FROM PreImport_ProjectFieldSet WHERE SalesRoomID = @SalesRoomID ORDER BY SortID", md);
            }
            return base.GetDataTable(md);
        }

        public override object Scalar(MD_PreImport md)
        {
            switch (md.CmdType)
            {
                case 1: // rows staged already (with ContainFushu those of negative quantities too)
                case 2:
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM PreImport_Data WHERE" + Run + " AND (@ContainFushu OR IFNULL(SaleNum, 0) >= 0)", md);
                case 3:
                    return DAL_GlbVar.Scalar("SELECT SaleNumMinus FROM PreImport_FileSet WHERE SalesRoomGroupID = @SalesRoomGroupID", md);
                case 8:
                    return DAL_GlbVar.Scalar("SELECT SalesRoomGroupID FROM PreImport_SalesRoom WHERE SalesRoomID = @SalesRoomID", md);
                case OBSystem2014.Core.Common.Public_C.ECmdEditType.Insert: // 1: the error row is there to re-import
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM OB_InputError WHERE ErrorID = @intErrorID AND SalesRoomID = @SalesRoomID AND SaleDate = @SaleDate", md);
            }
            return base.Scalar(md);
        }

        public override int Insert(MD_PreImport md)
        {
            switch (md.CmdType)
            {
                case 1: // an error row: the line and the reason
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_InputError (SalesRoomID, SaleDate, SysDataType, FileName, ErrInfo, Remark)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @FileName, @ErrInfo, @Remark)", md);
                case 2: // a staged row: 1
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO PreImport_Data (SalesRoomID, SaleDate, SysDataType, FileName, OriISBN, ISBN, ISBN13, Title,
                        Price, PubName, KindName, Author, Country, SalesRoomBookID, SaleNum, SaleNumList, StockNum, SaleNumFact, ErrorID)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @FileName, @OriISBN, @ISBN12, @ISBN, @Title, NULLIF(@Price, ''), @Publish, @Kind,
                        @Author, @Country, @SalesRoomBookID, NULLIF(@SaleNum, ''), NULLIF(@SaleNumList, ''), NULLIF(@StockNum, ''), NULLIF(@SaleNumFact, ''), @intErrorID)", md);
                case 3: // the end of a file: every row is written at once, nothing is left to count
                    return 0;
                case 4: // a row a non-book condition matched
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO PreImport_NonBook (SalesRoomID, SaleDate, SysDataType, OriISBN, ISBN, Title)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @OriISBN, @ISBN12, @Title)", md);
                case 5: // the run's record
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO PreImport_Log (SalesRoomID, SaleDate, SysDataType, IsImportErrorData, DataCount, ErrorCount, LogTime)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @IsImportErrorData, (SELECT COUNT(*) FROM PreImport_Data WHERE" + Run + @"),
                        (SELECT COUNT(*) FROM OB_InputError WHERE" + Run + "), datetime('now', 'localtime'))", md);
                case 6: // a discarded row and why
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO PreImport_Discard (SalesRoomID, SaleDate, SysDataType, FileName, OriISBN, Title, Remark)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @FileName, @OriISBN, @Title, @Remark)", md);
            }
            return base.Insert(md);
        }

        public override int Update(MD_PreImport md)
        {
            switch (md.CmdType)
            {
                case 1:
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE PreImport_Task SET DataProducer = @DataProducer WHERE" + Run, md);
                case 3: // the totals of the staged rows
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE PreImport_Task SET SaleNumMinus = @SaleNumMinus, MinusCount = @MinusCount,
                        DataCount = (SELECT COUNT(*) FROM PreImport_Data WHERE" + Run + @"),
                        SumSaleNumList = (SELECT IFNULL(SUM(IFNULL(SaleNumList, Price * StockNum)), 0) FROM PreImport_Data WHERE" + Run + ") WHERE" + Run, md);
                case 7: // the task, where there is none
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT OR IGNORE INTO PreImport_Task (SalesRoomID, SaleDate, SysDataType, SalesRoomGroupID, StatusID)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, @SalesRoomGroupID, 0)", md);
                case 11: // every file read: the pre-import is finished
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE PreImport_Task SET StatusID = 600 WHERE" + Run, md);
                case 16:
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE PreImport_Task SET PreFileTitle = @PreFileTitle WHERE" + Run, md);
            }
            return base.Update(md);
        }

        public override int Delete(MD_PreImport md)
        {
            switch (md.CmdType)
            {
                case 2: // the rows the run staged
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM PreImport_Data WHERE" + Run, md);
                case 3: // error rows of an earlier run
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_InputError WHERE" + Run, md);
                case 4: // the error row re-imported
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_InputError WHERE ErrorID = @intErrorID", md);
                case 5: // non-book and discarded rows of an earlier run
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM PreImport_NonBook WHERE" + Run + "; DELETE FROM PreImport_Discard WHERE" + Run, md);
            }
            return base.Delete(md);
        }
    }
}
