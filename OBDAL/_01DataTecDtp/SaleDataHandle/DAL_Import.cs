using System.Data;
using System.Text.RegularExpressions;
using OBModel._01DataTecDtp.SaleDataHandle;

namespace OBDAL._01DataTecDtp.SaleDataHandle
{
    /// <summary>
    /// The transfer of a sales room's staged rows (PreImport_Data) of a sale date into the main data:
    /// each row's book into OB_BookInfo (found by ISBN and price, or added), its sales or stock into
    /// OB_SaleData; the run's totals and status in Import_Task.
    /// </summary>
    public class DAL_Import : DAL_OB<MD_Import>
    {
        /// <summary>The sales room, sale date and data type of the run.</summary>
        private const string Run = " SalesRoomID = @SalesRoomID AND SaleDate = @SaleDate AND SysDataType = @SysDataType";

        public override DataTable GetDataTable(MD_Import md)
        {
            switch (md.CmdType)
            {
                case 21: // the pre-import task's status (600: finished)
                    return DAL_GlbVar.GetDataTable("SELECT StatusID FROM PreImport_Task WHERE" + Run, md);
                case 3: // the task, with the sales room's store kind
                    return DAL_GlbVar.GetDataTable(@"SELECT t.*, IFNULL(r.StoreKind8ID, 0) AS StoreKind8ID FROM PreImport_Task t
                        LEFT JOIN Import_SalesRoom r ON r.SalesRoomID = t.SalesRoomID
                        WHERE t.SalesRoomID = @SalesRoomID AND t.SaleDate = @SaleDate AND t.SysDataType = @SysDataType", md);
                case 4: // the staged rows; in an error re-run those re-imported from error rows and not moved yet (the pre-import stages no CIP)
                    return DAL_GlbVar.GetDataTable(@"SELECT ISBN, ISBN13, Title, Price, PubName, KindName, Author, Country, '' AS CIP, SalesRoomBookID,
                        IFNULL(SaleNum, 0) AS SaleNum, IFNULL(SaleNumList, 0) AS SaleNumList, IFNULL(StockNum, 0) AS StockNum, IFNULL(ErrorID, 0) AS ErrorID
                        FROM PreImport_Data d WHERE" + Run + @" AND (NOT @blError OR d.ErrorID > 0
                        AND NOT EXISTS (SELECT 1 FROM OB_SaleData s WHERE s.ErrorID = d.ErrorID)) ORDER BY ID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_Import md)
        {
            switch (md.CmdType)
            {
                case 5: // moved already
                    md.ReturnValue = (int)DAL_GlbVar.Scalar("SELECT COUNT(*) FROM Import_Task WHERE" + Run + " AND StatusID = 700", md) > 0;
                    return 0;
                case 9:
                    return MoveRow(md);
                case 12: // the run's totals
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT OR IGNORE INTO Import_Task (SalesRoomID, SaleDate, SysDataType, StatusID, AuthorCount)
                        VALUES (@SalesRoomID, @SaleDate, @SysDataType, 0, 0);
                        UPDATE Import_Task SET DataCount = (SELECT COUNT(*) FROM OB_SaleData WHERE" + Run + @"),
                        SumSaleNum = (SELECT IFNULL(SUM(SaleNum), 0) FROM OB_SaleData WHERE" + Run + @"),
                        SumSaleNumList = (SELECT IFNULL(SUM(SaleNumList), 0) FROM OB_SaleData WHERE" + Run + @"),
                        SumStockNum = (SELECT IFNULL(SUM(StockNum), 0) FROM OB_SaleData WHERE" + Run + @"),
                        AuthorCount = AuthorCount + @AuthorCount, Bgn_Time = @Bgn_Time, End_Time = @End_Time, ImportRunTime = @ImportRunTime WHERE" + Run, md);
                case 13: // the most titles the sales room has sold on one sale date up to this one
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE Import_Task SET MaxSaleKinds = (SELECT MAX(n) FROM (SELECT COUNT(DISTINCT BookID) AS n
                        FROM OB_SaleData WHERE SalesRoomID = @SalesRoomID AND SysDataType = @SysDataType AND SaleDate <= @SaleDate AND SaleNum > 0 GROUP BY SaleDate))
                        WHERE" + Run, md);
                case 14: // moved
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE Import_Task SET StatusID = 700, UserID = @UserID WHERE" + Run, md);
            }
            return base.Update(md);
        }

        /// <summary>
        /// One staged row: refused (-1) without a 13-digit ISBN; its book found by ISBN and price (0) or
        /// added (1), the book's missing facts filled, its credit written where it has none; then its
        /// sales or stock row.
        /// </summary>
        private static int MoveRow(MD_Import md)
        {
            md.AuthorCount = 0;
            if (!Regex.IsMatch(md.ISBN13 ?? "", @"^\d{13}$"))
            {
                md.ReturnValue = -1;
                return 0;
            }
            object id = DAL_GlbVar.Scalar(@"SELECT BookID FROM OB_BookInfo WHERE ISBN = @ISBN13
                AND (Price = @Price OR Price IS NULL AND IFNULL(@Price, '') = '') ORDER BY BookID", md);
            md.ReturnValue = id == null ? 1 : 0;
            if (id == null)
            {
                DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookInfo (ISBN, Price, Title) VALUES (@ISBN13, NULLIF(@Price, ''), @Title)", md);
                id = DAL_GlbVar.Conn.LastInsertRowId;
            }
            md.BookID = System.Convert.ToInt32(id);
            DAL_GlbVar.ExecuteNonQuery(@"UPDATE OB_BookInfo SET PublishName = IFNULL(NULLIF(PublishName, ''), @PubName),
                KindSale = IFNULL(NULLIF(KindSale, ''), @KindName), Country = IFNULL(NULLIF(Country, ''), @Country), CIP = IFNULL(NULLIF(CIP, ''), @CIP)
                WHERE BookID = @BookID", md);
            md.AuthorCount = DAL_GlbVar.ExecuteNonQuery(@"UPDATE OB_BookInfo SET OriAuthor = @OriAuthor, Writer = @Writer, BookEditor = @BookEditor,
                Translator = @Translator, Illustrator = @Illustrator, ChiefEditor = @ChiefEditor, Checker = @Checker, Dictate = @Dictate,
                Photographer = @Photographer, Rewriter = @Rewriter, Tidier = @Tidier, OtherAuthor = @OtherAuthor, AuthorRoleFlag = @AuthorRoleFlag
                WHERE BookID = @BookID AND IFNULL(OriAuthor, '') = '' AND IFNULL(@OriAuthor, '') <> ''", md);
            return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_SaleData (BookID, SalesRoomID, SaleDate, SysDataType, SalesRoomBookID, SaleNum, SaleNumList, StockNum, IntWeb, ErrorID)
                VALUES (@BookID, @SalesRoomID, @SaleDate, @SysDataType, @SalesRoomBookID, @SaleNum, @SaleNumList, @StockNum, @IntWeb, NULLIF(@ErrorID, 0))", md);
        }
    }
}
