/*
 * Exercises the book and store BLL classes against the test database. Each test seeds tables with
 * Sql or Excel and calls one business method. It then reads the outcome back through
 * BLL_GlbFunc.TestGetTable or the Cell helper. Several tests cover one class across its edge
 * cases: empty or malformed input, repeated calls, and comma lists with a trailing comma. The
 * image-path helper and its two tests reuse the FTP server that the image tests rely on.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Book and store business at src/ root (issue 19).</summary>
    public class BookStoreTests : TestDb
    {
        /// <summary>
        /// Returns the first column of the first row, or null when the query yields no rows. SQLite
        /// returns COUNT(*) as Int64, which is why counts are compared with 2L, 1L and 0L.
        /// </summary>
        private static object Cell(string sql)
        {
            DataTable t = BLL_GlbFunc.TestGetTable(sql);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        [Fact]
        public void DealerSpreadsheetGivesBooksTheirDealersThenGoesIntoTheHistory()
        {
            // Book 1 has no writer and book 2 has one, so the import's writer fill can be checked
            // both ways.
            Sql("INSERT INTO OB_BookInfo (BookID, ISBN, Price, Writer) VALUES (1, '9787532212345', 25.5, NULL), (2, '9787020000001', 30, '甲')");
            // The first array is the header row. The other rows cover a hyphenated ISBN, a row
            // without dealer ID, an ISBN with no book, and a non-numeric ISBN.
            string file = Excel("dealer.xls",
                new[] { "ISBN", "书名", "定价", "作者", "书商ID" },
                new[] { "978-7-5322-1234-5", "书一", "25.5", "张三", "7" },
                new[] { "7-02-000000-1", "书二", "30", "李四", "" },
                new[] { "9780000000000", "无书", "10", "", "3" },
                new[] { "abc", "坏号", "10", "", "3" });
            BLL_BookDealerImport bll = new BLL_BookDealerImport();
            int progress = 0;
            bll.ImportExcelData(file, (cur, max) => progress++);
            Assert.Equal(5, progress);
            // The row with an empty dealer ID is counted separately.
            Assert.Equal(1, bll.IntDealerIDEquals0);

            int imported, author, noBook;
            // One dealer row is imported, one writer is filled, and one ISBN has no book. Book 1
            // gets dealer 7 and its empty Writer is filled, while book 2's existing Writer stays.
            bll.DoImport(out imported, out author, out noBook);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { imported, author, noBook });
            Assert.Equal(7, Convert.ToInt32(Cell("SELECT DealerID FROM OB_BookDealer WHERE BookID = 1")));
            Assert.Equal("张三", Cell("SELECT Writer FROM OB_BookInfo WHERE BookID = 1"));
            Assert.Equal("甲", Cell("SELECT Writer FROM OB_BookInfo WHERE BookID = 2"));
            Assert.True(new BLL_BookDealerView().ExistBookID(1) && !new BLL_BookDealerView().ExistBookID(6));

            BLL_BookDealerHistory history = new BLL_BookDealerHistory();
            int num;
            history.ImportHistory(out num);
            Assert.Equal(1, num);
            // A second history run imports nothing, so rows already moved are not taken again.
            history.ImportHistory(out num);
            Assert.Equal(0, num);
        }

        [Fact]
        public void NamedDataSetsAreTheRowsOfTheTableWithTheGivenValues()
        {
            Sql("INSERT INTO Sys_BaseInfo (TypeCode, ID, Name) VALUES ('6', 1, '甲'), ('6', 2, '乙'), ('9', 1, '丙')");
            // Conditions come as a flat field, value, field, value array. Three different BLL
            // classes give the same results.
            Assert.Equal(2, new BLL_BookInfo_StandardKind().GetOtherDataTable("Sys_BaseInfo", new[] { "TypeCode", "6" }).Rows.Count);
            Assert.Equal("丙", new BLL_SupPublish().GetOtherDataTable("Sys_BaseInfo", new[] { "TypeCode", "9", "ID", "1" }).Rows[0]["Name"]);
            // With null conditions the whole table comes back, here all three rows.
            Assert.Equal(3, new BLL_DataStatistics().GetOtherDataTable("Sys_BaseInfo", null).Rows.Count);
        }

        [Fact]
        public void DataStatisticsOfBookDataTasksByTaskDateOrRange()
        {
            // Task rows give supplier, month and book count. Supplier 5 has two tasks in 202003.
            Sql("INSERT INTO LoadData_Task (sysId, SupID, BookDate, BookNum) VALUES (1, 5, 202002, 10), (2, 5, 202003, 20), (3, 5, 202003, 1), (4, 6, 202004, 7)");
            BLL_DataStatistics bll = new BLL_DataStatistics();
            bll.MD.bookDate = "202003";
            // A single month groups by supplier and month. Supplier 5 in 202003 gives 2 tasks and
            // 20 + 1 = 21 books.
            DataRow row = bll.GetDataTable().Rows[0];
            Assert.Equal(new[] { 5, 202003, 2, 21 }, new[] { row["SupID"], row["BookDate"], row["TaskCount"], row["BookNum"] }.Select(Convert.ToInt32));
            // The range 202002-202003 yields two groups: supplier 5 in each month.
            bll.MD.bookDate = "202002-202003";
            Assert.Equal(2, bll.GetDataTable().Rows.Count);
            // A task id narrows the result to task 4, supplier 6, even though its month 202004
            // lies outside the range still set.
            bll.MD.taskID = 4;
            Assert.Equal(6, Convert.ToInt32(bll.GetDataTable().Rows[0]["SupID"]));
        }

        [Fact]
        public void DataStatisticsRefusesAMissingOrWrongDate()
        {
            BLL_DataStatistics bll = new BLL_DataStatistics();
            // An empty date throws before any query, and a four-digit date throws with a different
            // message.
            Assert.Equal("请输入数据日期！", Assert.Throws<Exception>(() => bll.GetDataTable()).Message);
            bll.MD.bookDate = "2020";
            Assert.Equal("数据日期不正确！", Assert.Throws<Exception>(() => bll.GetDataTable()).Message);
            bll.MD.bookDate = "";
            // With the submit-time check on, an empty date is accepted and the given condition
            // filters by BgnTime, leaving only task 1.
            bll.MD.submitTimeChk = true;
            Sql("INSERT INTO LoadData_Task (sysId, SupID, BookDate, BgnTime) VALUES (1, 5, 202002, '2020-03-02'), (2, 6, 202003, '2020-04-01')");
            bll.MD.sqlCondition = " AND BgnTime < '2020-04-01'";
            Assert.Equal(1, bll.GetDataTable().Rows.Count);
        }

        [Fact]
        public void BatchStatusOfBooksAndEditsSavedOnceHooked()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, Title) VALUES (1, 'a'), (2, 'b'), (3, 'c')");
            BLL_BookinfoQry bll = new BLL_BookinfoQry();
            // The id list ends with a comma, and UpBat handles that trailing comma.
            bll.mdBookInfoQry.bookid = "1,3,";
            bll.UpBat(5);
            // UpBat clears the id list once it has applied the status to books 1 and 3. Book 2
            // keeps a null StatusID.
            Assert.Equal("", bll.mdBookInfoQry.bookid);
            Assert.Equal(2L, Cell("SELECT COUNT(*) FROM OB_BookInfo WHERE StatusID = 5 AND BookID IN (1, 3)"));
            Assert.Equal(DBNull.Value, Cell("SELECT StatusID FROM OB_BookInfo WHERE BookID = 2"));

            bll.mdBookInfoQry.sqlCondition = " AND BookID = 2";
            DataTable books = bll.GetDataTable(bll.mdBookInfoQry);
            // This change happens before the hook is set, so it stays only in the table in memory.
            books.Rows[0]["Title"] = "unsaved";
            bll.RetsetColChangingEvt();
            // Hooking twice still leaves exactly one log row for the later edit.
            bll.RetsetColChangingEvt();
            books.Rows[0]["Title"] = "新";
            Assert.Equal("新", Cell("SELECT Title FROM OB_BookInfo WHERE BookID = 2"));
            // After hooking, an edit is written to OB_BookInfo and logged. The old value is the
            // unsaved one held in memory, not the stored 'b'.
            Assert.Equal(1L, Cell("SELECT COUNT(*) FROM OB_BookInfoLog WHERE PrimaryKey = '2' AND OldValue = 'unsaved' AND NewValue = '新'"));
        }

        [Fact]
        public void DataDetectionListsBaseInfoAndTasksAndSetsAFlagOfABatch()
        {
            Sql(@"INSERT INTO Sys_BaseInfo (TypeCode, ID, Name) VALUES ('6', 1, '甲'), ('9', 1, '乙'), ('9', 2, '丙'), ('7', 1, '丁');
                INSERT INTO LoadData_Task (sysId, SupID, BookDate) VALUES (1, 5, 202003), (2, 5, 202004), (3, 6, 202003), (4, 5, 202003);
                INSERT INTO OB_BookInfo (BookID) VALUES (1), (2), (3)");
            DataSet info = BLL_DataDetect.GetBaseInfo();
            // GetBaseInfo returns one table per TypeCode, named by the code. Here TypeCode 6 has
            // one row and TypeCode 9 has two.
            Assert.Equal(new[] { 1, 2 }, new[] { info.Tables["6"].Rows.Count, info.Tables["9"].Rows.Count });

            BLL_DataDetect bll = new BLL_DataDetect();
            // The tasks of month 202003 for supplier 5 are sysId 1 and 4; task 3 has another
            // supplier and task 2 another month.
            Assert.Equal(new[] { 1, 4 }, bll.GetSysIds(202003, 5).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r["sysId"])));
            bll._task.bookIds = "1,3,";
            // Sets the named column to the value for the listed books, then clears the list, as
            // UpBat does in the book query class.
            bll.UpBat("CorrectFlag", 2);
            Assert.Equal("", bll._task.bookIds);
            Assert.Equal("1,3", string.Join(",", BLL_GlbFunc.TestGetTable("SELECT BookID FROM OB_BookInfo WHERE CorrectFlag = 2").Rows.Cast<DataRow>().Select(r => r[0])));
        }

        [Fact]
        public void InputErrorIsStatus520OfTheTaskOfTheDataType()
        {
            // There are three tasks: two at status 520 with data types 0 and 2, and one at status
            // 600 with type 2.
            Sql("INSERT INTO CS_SalesRoomGroup (sysId, SysDataType, StatusID) VALUES (5, 0, 520), (6, 2, 520), (7, 2, 600)");
            BLL_DataQualityControl bll = new BLL_DataQualityControl();
            Assert.False(bll.CheckInputError("5"));
            Assert.True(bll.CheckInputError("6"));
            // Switching the data type changes which tasks the check accepts. Under Store, tasks 5
            // and 7 and the unknown task 8 all give true.
            bll.MD.SysDataType = OBModel.ESysDataType.Store;
            Assert.False(bll.CheckInputError("6"));
            Assert.True(bll.CheckInputError("7") && bll.CheckInputError("5") && bll.CheckInputError("8"));
        }

        [Fact]
        public void TrueIDChecksOfRankListsKindsAndPriceAnomalies()
        {
            // Book 3 appears in OB_BookBadID together with book 1.
            Sql("INSERT INTO OB_BookInfo (BookID) VALUES (1), (2), (3); INSERT INTO OB_BookBadID VALUES (3, 1)");
            var checks = new List<Func<int, int, Tuple<bool, string>>>
            {
                (b, t) => { string r; return Tuple.Create(new BLL_BookRankList().CheckTrueIDIsValid(b, t, out r), r); },
                (b, t) => { string r; return Tuple.Create(new BLL_NewBookKind().CheckTrueIDIsValid(b, t, out r), r); },
                (b, t) => { string r; return Tuple.Create(new BLL_OneISBNPriceMultiType().CheckTrueIDIsValid(b, t, out r), r); },
                (b, t) => { string r; return Tuple.Create(new BLL_OneISBNMultiPriceModify().CheckTrueIDIsValid(b, t, out r), r); },
                (b, t) => { string r; return Tuple.Create(new BLL_OneISBNMultiPriceUC().CheckTrueIDIsValid(b, t, out r), r); },
            };
            foreach (var check in checks)
            {
                // Each of the five classes accepts an existing true ID with an empty message. It
                // rejects a missing one with the not-exists message, and it rejects book 3, which
                // is listed in OB_BookBadID.
                Assert.Equal(Tuple.Create(true, ""), check(2, 1));
                Assert.Equal(Tuple.Create(false, "真实ID不存在"), check(2, 9));
                Assert.False(check(2, 3).Item1);
            }
            var isTrue = new List<Func<int, bool>>
            {
                b => { string r; return new BLL_BookRankList().CurBookIdIsTrueID(b, out r); },
                b => { string r; return new BLL_NewBookKind().CurBookIdIsTrueID(b, out r); },
                b => { string r; return new BLL_OneISBNPriceMultiType().CurBookIdIsTrueID(b, out r); },
            };
            // Book 1, named in the OB_BookBadID row, counts as a true ID. Book 2 appears nowhere
            // there.
            Assert.All(isTrue, f => Assert.True(f(1) && !f(2)));
        }

        [Fact]
        public void SubMarksTaskOfOldRecordsAndTheirColumn()
        {
            Sql("INSERT INTO Sys_MarkInfo (MarkID, MarkName, SupMarkID) VALUES (1, '奖项', 0), (2, '茅盾', 1), (3, '鲁迅', 1)");
            // Sub marks are the rows whose SupMarkID is the given mark, here the two under mark 1.
            Assert.Equal(2, new BLL_BookRankList().GetSubMarkInfo(1).Rows.Count);

            Sql(@"INSERT INTO OneISBNPriceMultiType (ISBN, ColumnName, CreateDate) VALUES ('a', 'Price', date('now', '-2 months')), ('a', 'Price', date('now')),
                ('b', 'Title', date('now')), ('c', NULL, date('now', '-2 months'))");
            BLL_OneISBNPriceMultiType bll = new BLL_OneISBNPriceMultiType();
            bll.MD.sqlCondition = " AND ISBN = 'a'";
            // ISBN a has a Price row dated today with no AdjustPrice, so a task is wanted, and its
            // column is Price.
            Assert.True(bll.IFCreateTask());
            Assert.Equal("Price", bll.GetColumnName());
            bll.MD.sqlCondition = " AND ISBN = 'b'";
            // ISBN b has only a Title row from today, and no task is wanted.
            Assert.False(bll.IFCreateTask());
            bll.MD.sqlCondition = " AND ISBN = 'c'";
            // The only row of ISBN c has a null column, so the column name comes back null.
            Assert.Null(bll.GetColumnName());
            Sql("UPDATE OneISBNPriceMultiType SET AdjustPrice = 20 WHERE ISBN = 'a' AND CreateDate = date('now')");
            bll.MD.sqlCondition = " AND ISBN = 'a'";
            // Once today's row of ISBN a has an AdjustPrice, no task is wanted any more.
            Assert.False(bll.IFCreateTask());
        }

        private static string Ids(DataTable t)
        {
            // Joins the first column of each row with commas. An empty table gives "".
            return string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[0]));
        }

        [Fact]
        public void OnSalePlansDelaysAndRoomsWithoutOnSaleData()
        {
            BLL_PlanTaskSet bll = new BLL_PlanTaskSet();
            Assert.True(bll.CanInsOnSalePlan(20240101));
            Sql("INSERT INTO DataUrge_Plan VALUES (3, 20240101, 0), (3, 20240108, 2)");
            Assert.True(bll.CanInsOnSalePlan(20240101));
            Sql("INSERT INTO DataUrge_Plan VALUES (3, 20240101, 2)");
            // A plan for 20240101 is refused only after a row for that date carries 2 in its third
            // column. The rows with 0 on that date, or with 2 on another date, do not block it.
            Assert.False(bll.CanInsOnSalePlan(20240101));

            // Rooms come as a comma list. The part before an underscore is the room ID, so
            // "12_甲,15,7_乙" gives rooms 12, 15 and 7.
            Assert.Equal(3, bll.InsDelaySalesRoomPlan("20240101", "12_甲,15,7_乙"));
            // Room 15 is already planned for that date, so nothing new is inserted.
            Assert.Equal(0, bll.InsDelaySalesRoomPlan("20240101", "15"));
            Assert.Equal("7,12,15", Ids(bll.QryDelaySalesRoomInfo(20240101)));
            Assert.Equal("", Ids(bll.QryDelaySalesRoomInfo(20240108)));

            Sql(@"INSERT INTO DataUrge_Task (sysId, SaleDate, SysDataType) VALUES (1, 20240101, 0), (2, 20240101, 2), (3, 20240108, 0);
                INSERT INTO DataUrge_TaskRoom (sysId, SalesRoomID) VALUES (1, 7), (1, 8), (2, 7), (3, 9)");
            // Room 7 also appears in the type 2 task of that date, and room 9 belongs to another
            // date. Only room 8 is returned.
            Assert.Equal("8", Ids(bll.QrySubmittedWithoutOnSale("20240101")));
        }

        /// <summary>The seven image folders BLL_BookImage reads, covers waiting to be entered in wait (an ftp:// folder made on the tests' server, or as given).</summary>
        private void ImagePaths(string wait)
        {
            // All six process and show rows share one folder, which these tests do not use.
            foreach (string name in new[] { "CoverToProcess", "CoverToShow", "ImageToProcess", "ImageToShow", "CopyrightToProcess", "CopyrightToShow" })
                Sql("INSERT INTO OB_BookImagePath VALUES ('" + name + "', '" + Servers.Ftp + "/x/')");
            Sql("INSERT INTO OB_BookImagePath VALUES ('WaitToEnterCover', '" + wait + "')");
        }

        [Fact]
        public void PicturesOfPreOrderedBooksGoToTheWaitingFolderAndTheirNumberIsSaved()
        {
            string wait = "pre" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, wait));
            ImagePaths(Servers.Ftp + "/" + wait + "/");
            Sql("INSERT INTO BookSupIndex (ID, PicNum) VALUES (1, 0), (2, 0)");
            // Keys are row numbers reported back through the callback. The files differ in length,
            // so the copy can be checked by content.
            var files = new Dictionary<int, string> { { 3, Path.Combine(Dir, "a.jpg") }, { 5, Path.Combine(Dir, "b.jpg") } };
            File.WriteAllText(files[3], "a");
            File.WriteAllText(files[5], "bb");
            BLL_PreBookInfo bll = new BLL_PreBookInfo();
            // The condition picks the BookSupIndex row whose PicNum is updated. Row 1 is outside
            // it and stays at 0.
            bll._task.sqlCondition = " AND ID = 2";
            var done = new List<string>();
            // The callback fires once per entry with its key and whether the upload succeeded.
            bll.ProcessPics(files, (row, ok) => done.Add(row + ":" + ok));
            Assert.Equal(new[] { "3:True", "5:True" }, done);
            // The picture keeps its file name in the wait folder.
            Assert.Equal("bb", File.ReadAllText(Path.Combine(Servers.FtpRoot, wait, "b.jpg")));
            // PicNum of the selected row becomes 2, the number of pictures processed.
            Assert.Equal("0,2", Ids(BLL_GlbFunc.TestGetTable("SELECT PicNum FROM BookSupIndex ORDER BY ID")));
        }

        [Fact]
        public void PictureNotUploadedIsReportedSo()
        {
            // With an empty wait path, the upload is reported as failed through the callback.
            ImagePaths("");
            var done = new List<bool>();
            new BLL_PreBookInfo().ProcessPics(new Dictionary<int, string> { { 0, Path.Combine(Dir, "a.jpg") } }, (row, ok) => done.Add(ok));
            Assert.Equal(new[] { false }, done);
        }

        [Fact]
        public void PeriodBoundsOfASelectBookQuery()
        {
            BLL_WeekOnSaleSelect bll = new BLL_WeekOnSaleSelect();
            Func<string, string> bounds = s => { string b, e; bll.GetBeginAndEndDate(s, out b, out e); return b + "|" + e; };
            // The input splits on '-'. A single month fills both bounds, a missing side stays
            // empty, and "2020", without a dash or six digits, leaves both bounds empty.
            Assert.Equal(new[] { "202003|202003", "202001|202003", "|202003", "202001|", "|" },
                new[] { "202003", "202001-202003", "-202003", "202001-", "2020" }.Select(bounds));
        }

        [Fact]
        public void ComparisonTableOfTopBooksBuiltDateByDateUntilUpToDate()
        {
            // Kind A covers books with kinds A01 and A02, that is books 1, 2 and 3. Book 4 is kind
            // B and is not counted for C1.
            Sql(@"INSERT INTO BaseInfo_OBKindInfo (Kind, KindVoidName) VALUES ('A', '文学'), ('B', '科技');
                INSERT INTO Contrast_Main VALUES ('C1', '20240108', 'A', '文学前二'), ('C2', '20240108', 'B', '科技');
                INSERT INTO OB_BookInfo (BookID, Kind) VALUES (1, 'A01'), (2, 'A02'), (3, 'A01'), (4, 'B');
                INSERT INTO OB_SaleData (BookID, SaleDate, SaleNum) VALUES (1, 20240101, 5), (2, 20240101, 3), (2, 20240101, 4),
                    (3, 20240101, 1), (4, 20240101, 50), (1, 20240108, 9), (3, 20240108, 20)");
            BLL_CompareTable bll = new BLL_CompareTable();
            Assert.Equal("A,B", Ids(bll.QryKindID()));
            Assert.Equal("C1", Ids(bll.QryFrmMain("", "", "", "文学")));
            // Filtering by date alone returns both tables for 20240108.
            Assert.Equal("C1,C2", Ids(bll.QryFrmMain("", "20240108", "", "")));

            string msg;
            Assert.True(bll.CanBuildContrastSaleInfo("C1", 20240101, out msg));
            // The first build covers 20240101, with sales summed per book: book 2 sells 3 + 4 = 7
            // and ranks 1, book 1 sells 5 and ranks 2, and book 3 with 1 drops out of the top two.
            Assert.True(bll.BuildContrastSaleInfo("A", 2, out msg), msg);
            Assert.True(bll.CanBuildContrastSaleInfo("C1", 20240101, out msg));
            // After the first build, the next sale date to build moves to 20240108.
            Assert.Equal(20240108, bll.MD.IntSaleDate);
            // The second date keeps the first date's books and ranks them by that date's sales.
            // Book 1 sells 9 and ranks 1, book 2 sells nothing and gets 0. Book 3 is left out
            // despite its 20.
            Assert.True(bll.BuildContrastSaleInfo("A", 2, out msg), msg);
            Assert.Equal("20240101:1:2:7,20240101:2:1:5,20240108:1:1:9,20240108:2:2:0", string.Join(",", BLL_GlbFunc.TestGetTable(
                "SELECT SaleDate, RankNo, BookID, SaleNum FROM Contrast_SaleInfo ORDER BY SaleDate, RankNo").Rows.Cast<DataRow>().Select(r => string.Join(":", r.ItemArray))));

            // With both dates built, no further build is allowed and the up-to-date message is
            // given.
            Assert.False(bll.CanBuildContrastSaleInfo("C1", 20240101, out msg));
            Assert.Equal("已经存在最新的对比表数据!", msg);
        }

        [Fact]
        public void HighSaleAndHighStockListsImportedFromFilesAndChecked()
        {
            Sql("INSERT INTO OB_BookInfo (BookID) VALUES (1), (2)");
            BLL_HighSaleNumBook sale = new BLL_HighSaleNumBook();
            // The sheet has ids 1, 3 and 1 under the OB_BookID heading, plus an extra first row.
            sale.MD.FilePath = Excel("sale.xls", new[] { "说明" }, new[] { "OB_BookID" }, new[] { "1" }, new[] { "3" }, new[] { "1" });
            Assert.Equal("导入成功", sale.ImportBookData());
            Assert.True(sale.ExistsBookID("3") && !sale.ExistsBookID("2"));
            // ExistsBookID looks at the imported list, while BookIDIsRight looks at OB_BookInfo.
            // Book 3 is on the list but is not a book.
            Assert.True(sale.BookIDIsRight("2") && !sale.BookIDIsRight("3"));

            BLL_HighStockNumBook stock = new BLL_HighStockNumBook();
            stock.MD.FilePath = Path.Combine(Dir, "stock.csv");
            // A CSV file with a lowercase header is accepted too.
            File.WriteAllText(stock.MD.FilePath, "ob_bookid\r\n2\r\n");
            Assert.Equal("导入成功", stock.ImportBookData());
            Assert.True(stock.ExistsBookID("2") && !stock.ExistsBookID("1"));
            // The stock import writes to its own table, so the sale list keeps ids 1 and 3. The
            // duplicate 1 was stored once.
            Assert.Equal("1,3", Ids(BLL_GlbFunc.TestGetTable("SELECT OB_BookID FROM HighSaleNumBook ORDER BY 1")));
        }

        [Fact]
        public void BookIDListFileWithAnotherColumnOrWithoutTheFieldIsRefused()
        {
            BLL_HighSaleNumBook bll = new BLL_HighSaleNumBook();
            bll.MD.FilePath = Excel("extra.xls", new[] { "OB_BookID", "书名" }, new[] { "1", "a" });
            // A sheet with any column beside the id is refused before anything is stored.
            Assert.Equal("请删除表格中多余的列,", bll.ImportBookData());
            bll.MD.FilePath = Excel("none.xls", new[] { "书号" }, new[] { "1" });
            // The missing-field message names the field in lowercase.
            Assert.Equal("缺少字段：ob_bookid，请检查!", bll.ImportBookData());
            Assert.Equal(0L, Cell("SELECT COUNT(*) FROM HighSaleNumBook"));
        }

        [Fact]
        public void OnSaleCalendarChecks()
        {
            Sql(@"INSERT INTO OnSale_Month VALUES (202401, 20240131);
                INSERT INTO OnSale_Week VALUES (202401, 1, 20240101, 20240107), (202401, 2, 20240108, 20240114)");
            BLL_OnSaleDateSet bll = new BLL_OnSaleDateSet();
            // Week 0 lists every week of the month, here two.
            Assert.Equal(2, bll.GetOnSaleDateInfo("202401", 0).Rows.Count);
            Assert.True(bll.ExistMonth(202401) && !bll.ExistMonth(202402));
            DataTable week = bll.GetOnSaleDateInfo("202401", 2);
            // A given week comes back as one row with month, week, start, end and the month's end
            // date 20240131.
            Assert.Equal(new object[] { 202401, 2, 20240108, 20240114, 20240131 }, week.Rows.Cast<DataRow>().Single().ItemArray.Select(Convert.ToInt32).Cast<object>());
            Assert.True(bll.ExistWeek(2, 202401) && !bll.ExistWeek(3, 202401));
        }

        [Fact]
        public void OnSaleCalendarRefusesUsedWeeksAndMonthsAndLongPeriods()
        {
            Sql(@"INSERT INTO OnSale_Month VALUES (202401, 20240131);
                INSERT INTO OnSale_Week VALUES (202401, 1, 20240101, 20240107), (202401, 2, 20240108, 20240114)");
            BLL_OnSaleDateSet bll = new BLL_OnSaleDateSet();
            // 20240105–20240110 overlaps week 1, which ends 20240107, so the range counts as used.
            // 20240115–20240121 touches no week.
            Assert.True(bll.WeekBeUsed(20240105, 20240110));
            Assert.False(bll.WeekBeUsed(20240115, 20240121));

            // In mode 1, a new month 202402 ending 20240229 is free. It is refused when the month
            // already exists, or when the end date 20240131 or 20240103 is already claimed by the
            // existing month.
            Assert.False(bll.MonthBeUsed(202402, 20240229, 1));
            Assert.True(bll.MonthBeUsed(202401, 20240229, 1));
            Assert.True(bll.MonthBeUsed(202402, 20240131, 1));
            Assert.True(bll.MonthBeUsed(202402, 20240103, 1));
            // In mode 2, month 202401 ending 20240120 is accepted, but ending 20240110 is refused.
            // That date falls inside week 2, 20240108–20240114.
            Assert.False(bll.MonthBeUsed(202401, 20240120, 2));
            Assert.True(bll.MonthBeUsed(202401, 20240110, 2));

            // 20240115 to 20240204 spans 17 + 4 = 21 days and is accepted. One more day, to
            // 20240205, is too long, and an end before the start is refused.
            Assert.True(bll.WeekReasonable(20240115, 20240204));
            Assert.False(bll.WeekReasonable(20240115, 20240205));
            Assert.False(bll.WeekReasonable(20240120, 20240115));
        }
    }
}
