/*
 * Exercises import and quality control. BLL_Import moves finished pre-import rows of a sales room
 * into books and sales data. BLL_DataQualityControlGroup downloads a group's zipped files from the
 * FTP folder under local names. BLL_LoadDataFromFile updates book columns from xls, xlsx, csv or
 * SQLite files by a rule per column. Every test runs as user u1 because task and log rows record
 * the user. Tables are read back as joined text so that a whole table state fits one assertion.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OBModel;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport;
using PELTEZO._01DataTecDtp.SaleDataHandle.QualityControl;
using Xunit;

namespace PELTEZO.Tests
{
    public class ImportTests : TestDb
    {
        public ImportTests()
        {
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "站点甲", "", "") { UserID_09 = "u1" });
        }

        /// <summary>
        /// Collects each progress callback as "current/count:new,errors" plus a space. An empty
        /// result means no callback came, as when RunImport stops early.
        /// </summary>
        private static string Run(ESysDataType type, bool blnError, ref string errMsg)
        {
            string report = "";
            BLL_Import bll = new BLL_Import();
            bll.MD.SysDataType = type;
            bll.RunImport("202401", "7", blnError, ref errMsg, (cur, cnt, newcnt, errcnt) => report += string.Format("{0}/{1}:{2},{3} ", cur, cnt, newcnt, errcnt));
            return report;
        }

        /// <summary>Sales room 7's pre-import of 202401 is finished; one book is in the main data already, without a credit.</summary>
        private static void Staged()
        {
            // Two pre-import tasks sit at 600, for data types 0 and 2. Book 1 already exists under
            // the same ISBN13, and the third sales row has a short ISBN13. Keywords 著 and 译 map to
            // author roles 1 and 9.
            Sql(@"INSERT INTO BaseInfo_AuthorRoleKeywordMap (AuthorRoleID, KeywordName) VALUES (1, '著'), (9, '译');
                INSERT INTO PreImport_Task (SalesRoomID, SaleDate, SysDataType, StatusID) VALUES (7, 202401, 0, 600), (7, 202401, 2, 600);
                INSERT INTO OB_BookInfo (BookID, ISBN, Price, Title) VALUES (1, '9787302123453', 23, '三体');
                INSERT INTO PreImport_Data (SalesRoomID, SaleDate, SysDataType, ISBN, ISBN13, Title, Price, PubName, Author, SaleNum, SaleNumList, StockNum) VALUES
                    (7, 202401, 0, '978730212345', '9787302123453', '三体', 23, '', '刘慈欣著', 5, 115, NULL),
                    (7, 202401, 0, '978702000000', '9787020000001', '活着', 20, '作家', '(美)张三著;李四译', 2, 40, NULL),
                    (7, 202401, 0, '97873021', '97873021', '残本', 10, '', '', 1, 10, NULL),
                    (7, 202401, 2, '978730212345', '9787302123453', '三体', 23, '', '', NULL, NULL, 4);");
        }

        [Fact]
        public void MovesStagedRowsIntoBooksAndSalesWithTheCreditSplitIntoRoles()
        {
            Staged();
            string errMsg = "";
            // The last callback reports 3 of 3 rows, 1 new book and 1 error. The short-ISBN row is
            // not stored, so two sales rows remain.
            Assert.Equal("0/0:0,0 3/3:1,0 3/3:1,1 ", Run(ESysDataType.销售数据, false, ref errMsg));
            Assert.Equal("", errMsg);
            // The credit "(美)张三著;李四译" is split by the keywords: the writer becomes [美]张三 with
            // square brackets, the translator 李四 and the country 美. Book 1 keeps its row and takes
            // its writer from its credit.
            Assert.Equal("1,9787302123453,23,三体,刘慈欣著,刘慈欣,,, | 2,9787020000001,20,活着,(美)张三著;李四译,[美]张三,李四,作家,美",
                Rows("SELECT BookID, ISBN, Price, Title, OriAuthor, Writer, Translator, PublishName, Country FROM OB_BookInfo ORDER BY BookID"));
            Assert.Equal("1,0,5,115,0, | 2,0,2,40,0,", Rows("SELECT BookID, SysDataType, SaleNum, SaleNumList, StockNum, ErrorID FROM OB_SaleData ORDER BY ID"));
            // The totals are 2 rows, sales 5+2=7, list value 115+40=155 and 2 authors.
            Assert.Equal("700,2,7,155,0,2,2,u1", Rows("SELECT StatusID, DataCount, SumSaleNum, SumSaleNumList, SumStockNum, AuthorCount, MaxSaleKinds, UserID FROM Import_Task"));

            // The 重印 run imports the data type 2 row, which carries stock only, onto book 1.
            Assert.Equal("0/0:0,0 1/1:0,0 1/1:0,0 ", Run(ESysDataType.重印, false, ref errMsg));
            Assert.Equal("1,2,0,0,4", Rows("SELECT BookID, SysDataType, SaleNum, SaleNumList, StockNum FROM OB_SaleData WHERE SysDataType = 2"));
            Assert.Equal("700,1,4,0,", Rows("SELECT StatusID, DataCount, SumStockNum, AuthorCount, MaxSaleKinds FROM Import_Task WHERE SysDataType = 2"));
        }

        [Fact]
        public void ARepeatRunStopsAndAnErrorRunMovesOnlyTheRowsBackFromErrors()
        {
            Staged();
            string errMsg = "";
            // While the pre-import task is not at 600 the run reports nothing.
            Sql("UPDATE PreImport_Task SET StatusID = 0");
            Assert.Equal("", Run(ESysDataType.销售数据, false, ref errMsg));
            Sql("UPDATE PreImport_Task SET StatusID = 600");
            Run(ESysDataType.销售数据, false, ref errMsg);
            // A row with ErrorID 5, added after a finished run, is skipped by a normal rerun,
            // which reports nothing.
            Sql(@"INSERT INTO PreImport_Data (SalesRoomID, SaleDate, SysDataType, ISBN, ISBN13, Title, Price, Author, SaleNum, SaleNumList, ErrorID)
                VALUES (7, 202401, 0, '978702000000', '9787020000001', '活着', 20, '', 1, 20, 5)");
            Assert.Equal("", Run(ESysDataType.销售数据, false, ref errMsg));
            Assert.Equal("2", Rows("SELECT COUNT(*) FROM OB_SaleData"));

            // The error run imports only that row and keeps its ErrorID. On a second error run,
            // Substring(8) drops the first report "0/0:0,0 ", and nothing follows it.
            Assert.Equal("0/0:0,0 1/1:0,0 1/1:0,0 ", Run(ESysDataType.销售数据, true, ref errMsg));
            Assert.Equal("", Run(ESysDataType.销售数据, true, ref errMsg).Substring(8));
            Assert.Equal("2,1,5", Rows("SELECT BookID, SaleNum, ErrorID FROM OB_SaleData WHERE ErrorID > 0"));
            // The totals become 3 rows and sales 5+2+1=8.
            Assert.Equal("700,3,8,2", Rows("SELECT StatusID, DataCount, SumSaleNum, AuthorCount FROM Import_Task"));

            Sql("DELETE FROM PreImport_Task");
            // With no pre-import task left, the error run throws.
            Assert.ThrowsAny<Exception>(() => Run(ESysDataType.销售数据, true, ref errMsg));
        }

        /// <summary>
        /// GroupTask sets this to the task's folder on the FTP root.
        /// </summary>
        private string mFtpDir;

        /// <summary>Task 5 of station 12: the files of sales rooms 7 and 8, zipped on the FTP server as the sales rooms send them.</summary>
        private BLL_DataQualityControlGroup GroupTask(ESysDataType type, string flag, List<string> errors, params string[] files)
        {
            mFtpDir = "qc" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, mFtpDir));
            // Control 101 is set for SysID 1 and 3, the second with a trailing slash. Group task 5
            // has files for rooms 7 (001, txt) and 8 (002, xls), and task 6 has one db file.
            Sql(string.Format(@"INSERT INTO Sys_ControlInfo VALUES (101, 1, '{0}/{1}'), (101, 3, '{0}/{1}/');
                INSERT INTO CS_SalesRoomGroup VALUES (5, 12, 202401, {2}, 0);
                INSERT INTO CS_SalesRoomGroupFile VALUES (5, 7, '001', 'txt', 0), (5, 8, '002', 'xls', 0), (6, 7, '001', 'db', 0);", Servers.Ftp, mFtpDir, (int)type));
            BLL_GlbFunc.InitSystemConfig();
            foreach (string name in files)
            {
                string local = Path.Combine(Dir, name);
                File.WriteAllText(local, "data of " + name);
                CommonLib.ZipHelper.ZipFile(local, Path.Combine(Servers.FtpRoot, mFtpDir, name + ".zip"));
            }
            // Errors are collected as the message followed by the file name.
            BLL_DataQualityControlGroup bll = new BLL_DataQualityControlGroup { ShowErrorMsgBox = (msg, file) => errors.Add(msg + Path.GetFileName(file)) };
            bll.MD.SysDataType = type;
            bll.MD.SysFlag = flag;
            bll.MD.GroupID = 12;
            bll.MD.SaleDate = 202401;
            bll.MD.sysId = 5;
            return bll;
        }

        [Fact]
        public void DownloadsAGroupsFilesUnzippedUnderTheirLocalNames()
        {
            List<string> errors = new List<string>();
            BLL_DataQualityControlGroup bll = GroupTask(ESysDataType.图书, "W", errors, "G_5_7_001.txt", "G_5_8_002.xls");
            string tgt = Path.Combine(Dir, "down");
            Directory.CreateDirectory(tgt);
            File.WriteAllText(Path.Combine(tgt, "old.txt"), "");
            string ext;
            // Reports the extensions of task 5's files, txt and xls. It is false for task 6, whose
            // only file is a db.
            Assert.True(bll.CheckNeedChangeToMdb(out ext));
            Assert.Equal("txt,xls", ext);

            // Each G_5_<room>_<sequence> file is unzipped as
            // <group>_<period>_<room>_<sequence>_<flag>.<extension>. old.txt disappears from the
            // target folder.
            Assert.True(bll.DownloadGroupFile(tgt));
            Assert.Empty(errors);
            Assert.Equal(new[] { "12_202401_7_001_W.txt", "12_202401_8_002_W.xls" }, Directory.GetFiles(tgt).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Equal("data of G_5_8_002.xls", File.ReadAllText(Path.Combine(tgt, "12_202401_8_002_W.xls")));
            // A full download sets status 100, marks the task's files valid and logs the download
            // under u1.
            Assert.Equal("100", Rows("SELECT StatusID FROM CS_SalesRoomGroup"));
            Assert.Equal("1,1 | 0", Rows("SELECT group_concat(IsValid) FROM CS_SalesRoomGroupFile GROUP BY sysId"));
            Assert.Equal("5,任务下载,u1", Rows("SELECT sysId, LogContent, UserID FROM CS_SalesRoomGroupLog"));
            bll.MD.sysId = 6;
            Assert.False(bll.CheckNeedChangeToMdb(out ext));
        }

        [Fact]
        public void AMissingFileStopsTheDownloadAndLeavesTheTaskAsItWas()
        {
            List<string> errors = new List<string>();
            BLL_DataQualityControlGroup bll = GroupTask(ESysDataType.重印, "M", errors, "G_5_7_001.txt");
            string tgt = Path.Combine(Dir, "down");
            Assert.False(bll.DownloadGroupFile(tgt));
            // With 重印 and flag M the suffix becomes MS. The first file still arrives, the missing
            // second gives two messages, and the status and log stay untouched.
            Assert.Equal(new[] { "12_202401_7_001_MS.txt" }, Directory.GetFiles(tgt).Select(Path.GetFileName));
            Assert.Equal(new[] { "文件不存在!G_5_8_002.xls.zip", "文件下载或解压失败!12_202401_8_002_MS.xls" }, errors);
            Assert.Equal("0", Rows("SELECT StatusID FROM CS_SalesRoomGroup"));
            Assert.Equal("", Rows("SELECT * FROM CS_SalesRoomGroupLog"));
        }

        [Fact]
        public void AMissingFileWithNoErrorHandlerSetIsAFailedDownload()
        {
            BLL_DataQualityControlGroup bll = GroupTask(ESysDataType.图书, "W", new List<string>(), "G_5_7_001.txt");
            // Without a handler, the missing file still makes DownloadGroupFile return false
            // instead of throwing.
            bll.ShowErrorMsgBox = null;
            Assert.False(bll.DownloadGroupFile(Path.Combine(Dir, "down")));
            Assert.Equal("0", Rows("SELECT StatusID FROM CS_SalesRoomGroup"));
        }

        /// <summary>Book fields a file may carry; two books; the id of a country name.</summary>
        private static void Books()
        {
            // All fields are FieldStyle 3, and Abstract alone has IsShow 0. Country and binding
            // names have ids. Book 1 starts with AuthorRoleFlag 1.
            Sql(@"INSERT INTO Sys_FieldInfo (ID, FieldName_En, FieldName_Cn, field_type, Field_MakeUp, IsShow, FieldStyle, Field_Sort) VALUES
                    (1, 'SeriesTitle', '丛书名', '0', '', 1, '3', 1), (2, 'Pages', '页数', '0', '', 1, '3', 2), (3, 'Country', '国别', '0', '', 1, '3', 3),
                    (4, 'OriAuthor', '作者', '0', '', 1, '3', 4), (5, 'PublishDate', '出版日期', '0', '', 1, '3', 5), (6, 'Abstract', '摘要', '0', '', 0, '3', 6),
                    (7, 'BookBinding', '装帧', '0', '', 1, '3', 7);
                INSERT INTO LoadData_NameID VALUES ('COUNTRYID', '美国', 2), ('BOOKBINDINGID', '精装', 1);
                INSERT INTO OB_BookInfo (BookID, Title, SeriesTitle, Pages, Country, CountryID, AuthorRoleFlag) VALUES (1, '三体全集', NULL, NULL, NULL, NULL, 1),
                    (2, '活着', '旧丛书', '100页', '中国', 1, 0);");
        }

        private static readonly Dictionary<string, string> Rules = new Dictionary<string, string>
            { { "丛书名", "补项" }, { "页数", "替换" }, { "国别", "替换" }, { "作者", "补项" }, { "出版日期", "补项" }, { "备注", "替换" }, { "装帧", "替换" } };

        /// <summary>
        /// Returns the header cells (null ones shown as "-") and the row count, followed by
        /// row=result pairs raised through EvtRowIndex while LoadData runs.
        /// </summary>
        private static string Load(BLL_LoadDataFromFile bll, string file, List<string> log)
        {
            int rowcount;
            object[] header = bll.LoadHeader(file, out rowcount);
            string events = string.Join(",", header.Select(h => h ?? "-")) + ":" + rowcount;
            bll.EvtRowIndex += (row, result) => events += " " + row + "=" + result;
            bll.LoadData(Rules, rowcount, (row, msg) => log.Add(row + msg), true);
            return events;
        }

        [Fact]
        public void UpdatesBooksFromAnXlsFileByEachColumnsRuleAndRefusesAnUnknownBook()
        {
            Books();
            List<string> log = new List<string>();
            string file = Excel("books.xls", new object[] { "BookId", "丛书名", "页数", "国别", "作者", "出版日期", "备注" },
                new object[] { 1.0, "三体", 320.0, "美国", "刘慈欣著", "20240105", "x" },
                new object[] { 2.0, "新丛书", "200", "日本", "张三著", 45292.0, "y" },
                new object[] { 99.0, "无此书", "1", "", "", "", "" });
            BLL_LoadDataFromFile bll = new BLL_LoadDataFromFile { MD = { supId = 4 } };
            // 备注 names no field, so LoadHeader gives null for it. Books 1 and 2 give result 1,
            // while book 99 gives 2 and a log line.
            Assert.Equal("BookId,丛书名,页数,国别,作者,出版日期,-:3 1=1 2=1 3=2", Load(bll, file, log));
            Assert.Equal(new[] { "3未找到BookId值" }, log);
            // Pages get 页 appended. 美国 sets CountryID 2, but 日本 has no id and leaves it empty.
            // Text and Excel-serial dates both become the same six-digit month, and AuthorRoleFlag
            // is reset to 0.
            Assert.Equal("1,,320页,美国,2,刘慈欣著,202401,0 | 2,旧丛书,200页,日本,,张三著,202401,0",
                Rows("SELECT BookID, SeriesTitle, Pages, Country, CountryID, OriAuthor, PublishDate, AuthorRoleFlag FROM OB_BookInfo ORDER BY BookID"));
            // One task for supplier 4 records 2 books and 2 updates, with one LoadData_TaskBook
            // row per book.
            Assert.Equal("4,2,2", Rows("SELECT SupID, BookNum, UpdateNum FROM LoadData_Task"));
            Assert.Equal("1,1 | 1,2", Rows("SELECT sysId, BookID FROM LoadData_TaskBook ORDER BY BookID"));

            // a blank header cell is a column not imported; a run that stores no row leaves the last task as it was
            HSSFWorkbook book = new HSSFWorkbook();
            // The header is built by hand so that cell 1 exists without a value.
            IRow head = book.CreateSheet("s").CreateRow(0), row = book.GetSheetAt(0).CreateRow(1);
            head.CreateCell(0).SetCellValue("BookId"); head.CreateCell(1); head.CreateCell(2).SetCellValue("页数");
            row.CreateCell(0).SetCellValue(99.0); row.CreateCell(2).SetCellValue("1");
            using (FileStream fs = File.Create(file))
                book.Write(fs);
            Assert.Equal("BookId,-,页数:1 1=2", Load(bll, file, log));
            Assert.Equal("4,2,2", Rows("SELECT SupID, BookNum, UpdateNum FROM LoadData_Task"));
        }

        [Fact]
        public void UpdatesBooksFromCsvXlsxAndSqliteFiles()
        {
            Books();
            string db = Path.Combine(Dir, "books.db");
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                // The table named 图书 is read as the source of rows.
                new SQLiteCommand("CREATE TABLE 图书 (BookId INT, 页数 TEXT); INSERT INTO 图书 VALUES (2, '300')", conn).ExecuteNonQuery();
            }
            // "400 页" is stored as 400页, and 美国 and 精装 resolve to their ids.
            File.WriteAllText(Path.Combine(Dir, "books.csv"), "BookId,页数,国别,装帧\r\n1,400 页,美国,精装\r\n");
            string[] files = { Path.Combine(Dir, "books.csv"), Excel("books.xlsx", new object[] { "BookId", "页数" }, new object[] { 2.0, "500" }), db };
            // Pages of books 1 and 2 expected after each file in turn.
            string[] pages = { "400页,100页", "400页,500页", "400页,300页" };
            BLL_LoadDataFromFile bll = new BLL_LoadDataFromFile();
            for (int i = 0; i < files.Length; i++)
            {
                List<string> log = new List<string>();
                Assert.EndsWith(":1 1=1", Load(bll, files[i], log));
                Assert.Equal(pages[i], Rows("SELECT group_concat(IFNULL(Pages, ''), ',') FROM OB_BookInfo"));
            }
            Assert.Equal("2", Rows("SELECT CountryID FROM OB_BookInfo WHERE BookID = 1"));
            Assert.Equal("精装,1", Rows("SELECT BookBinding, BookBindingID FROM OB_BookInfo WHERE BookID = 1"));
            // Each of the three loads adds one task row.
            Assert.Equal("3", Rows("SELECT COUNT(*) FROM LoadData_Task"));
        }

        [Fact]
        public void AHeaderThatDoesNotFitIsRefused()
        {
            Books();
            BLL_LoadDataFromFile bll = new BLL_LoadDataFromFile();
            int rowcount;
            // Calling LoadData before LoadHeader throws, because nothing has been parsed yet.
            Assert.Equal("解析对象不存在！", Assert.Throws<Exception>(() => bll.LoadData(Rules, 1, null, false)).Message);
            string twice = Excel("twice.xls", new object[] { "BookId", "页数", "页数" }, new object[] { 1.0, "1", "2" });
            // A repeated header, a sheet without data rows, an unsupported extension and a missing
            // file each throw their own message.
            Assert.Equal("有重复的列【页数】", Assert.Throws<Exception>(() => bll.LoadHeader(twice, out rowcount)).Message);
            string empty = Excel("empty.xls", new object[] { "BookId", "页数" });
            Assert.Equal("Excel表格中没有数据！", Assert.Throws<Exception>(() => bll.LoadHeader(empty, out rowcount)).Message);
            Assert.Equal("未实现【txt】文件的解析，请与开发人员联系！", Assert.Throws<Exception>(() => bll.LoadHeader(Path.Combine(Dir, "a.txt"), out rowcount)).Message);
            Assert.Equal("文件不存在", Assert.Throws<Exception>(() => bll.LoadHeader(Path.Combine(Dir, "none.csv"), out rowcount)).Message);
            Assert.True(bll.IsReadOnly("ISBN"));
        }
    }
}
