/*
 * Tests BLL_PreImport. For a sales room and month it reads store files in several formats, cleans
 * each record by the group's configured fields, delete conditions, replace rules and essential
 * fields, and stages the good rows in PreImport_Data. Bad rows go to OB_InputError, and discards
 * and non-books go to their own tables. The constructor seeds one configuration: sales room 7 in
 * group 12, whose tab-separated text files have a title row. Helpers write GBK text and dBase
 * fixtures, and Ui records the progress reports, with the power to stop or break a run from inside
 * a callback. Later facts cover repeat imports, re-importing corrected error rows, checking files
 * before import, and removing staged rows when a run fails or stops.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OBModel;
using PELTEZO._01DataTecDtp.SaleDataHandle;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader;
using Xunit;

namespace PELTEZO.Tests
{
    public class PreImportTests : TestDb
    {
        /// <summary>
        /// Text and dBase fixtures are all written with code page 936 (GBK).
        /// </summary>
        private static readonly Encoding Gbk = Encoding.GetEncoding(936);

        private class Ui : IUIDataProcessing
        {
            public readonly List<string> Messages = new List<string>();
            /// <summary>
            /// Files collects every "room:index/count " report, while LastRecord keeps only the
            /// latest record report.
            /// </summary>
            public string Files = "", LastRecord = "";
            public bool StopAtFirstRecord;
            public int FailAtRecord;
            public void Message(int salesroomid, string info) { Messages.Add(salesroomid + ":" + info); }
            public void FileProcessing(int salesroomid, int filecount, int fileindex) { Files += string.Format("{0}:{1}/{2} ", salesroomid, fileindex, filecount); }
            public void FileRecordProcessing(int salesroomid, int rowcount, int rowindex)
            {
                LastRecord = string.Format("{0}:{1}/{2}", salesroomid, rowindex, rowcount);
                // The flag is ORed into the static BLL_PreImport.IsTerminated, so a stop asked for
                // here reaches the running import; this callback never clears it.
                BLL_PreImport.IsTerminated |= StopAtFirstRecord;
                // The exception fires once, at the chosen record, and FailAtRecord is then reset.
                // With the default 0 it never fires, since records are counted from 1, as "4/4"
                // shows.
                if (rowindex == FailAtRecord) { FailAtRecord = 0; throw new IOException("进度窗口已关闭"); }
            }
        }

        /// <summary>Sales room 7 of group 12; the group's files have a title row found by its names.</summary>
        public PreImportTests()
        {
            // The user's site name is what PreImport_Task stores as DataProducer.
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "站点甲", "", ""));
            // Fields are matched by their header names in positions 1 to 6. Titles starting with
            // "挂历" are dropped, " 著" is cut from authors, and a 7302 prefix identifies the
            // publisher. The essential fields are ISBN, Price and SaleNum for type 0, and ISBN and
            // StockNum for type 2.
            Sql(@"INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID) VALUES (7, 12);
                INSERT INTO PreImport_FileSet VALUES (12, 1, 1, 'Tab键', '', 'TXT', 0);
                INSERT INTO PreImport_FieldSet VALUES (12, 'ISBN', 'ISBN', 1), (12, 'Title', '书名', 2), (12, 'Price', '定价', 3),
                    (12, 'SaleNum', '销量', 4), (12, 'Author', '作者', 5), (12, 'StockNum', '库存', 6);
                INSERT INTO PreImport_DeleteCondition VALUES ('书名', '挂历', '前包含');
                INSERT INTO PreImport_ReplaceRule (Name, ReplaceTypeID, Value, NewString) VALUES ('作者', 3, ' 著', '');
                INSERT INTO PreImport_PublishISBN VALUES ('7302');
                INSERT INTO PreImport_EssentialField VALUES (0, 'ISBN'), (0, 'Price'), (0, 'SaleNum'), (2, 'ISBN'), (2, 'StockNum');");
        }

        private string Text(string name, params string[] lines)
        {
            string file = Path.Combine(Dir, name);
            // Lines are joined with CRLF and the last one is terminated too, so the reader sees no
            // partial final line.
            File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n", Gbk);
            return file;
        }

        /// <summary>A dBase III table of text fields, GBK.</summary>
        private string Dbf(string name, string[] fields, params string[][] rows)
        {
            // Every field is a 20-byte character field, so records have a fixed length.
            const int width = 20;
            string file = Path.Combine(Dir, name);
            using (BinaryWriter w = new BinaryWriter(File.Create(file)))
            {
                w.Write((byte)3); w.Write(new byte[] { 124, 1, 1 }); w.Write(rows.Length);
                // The header length is 32 bytes plus 32 per field plus 1 terminator, and the
                // record length is 1 flag byte plus 20 per field. With four fields that gives 161
                // and 81.
                w.Write((short)(33 + 32 * fields.Length)); w.Write((short)(1 + width * fields.Length)); w.Write(new byte[20]);
                foreach (string f in fields)
                {
                    byte[] n = new byte[11];
                    // A name is zero-padded to 11 bytes, and 'C' marks a character field.
                    Gbk.GetBytes(f).CopyTo(n, 0);
                    w.Write(n); w.Write((byte)'C'); w.Write(new byte[4]); w.Write((byte)width); w.Write(new byte[15]);
                }
                w.Write((byte)0x0D);
                foreach (string[] row in rows)
                {
                    // A leading space marks a record that is not deleted.
                    w.Write((byte)' ');
                    foreach (string v in row)
                        w.Write(Gbk.GetBytes(v.PadRight(width - (Gbk.GetByteCount(v) - v.Length))));
                }
                // 0x1A ends the data.
                w.Write((byte)0x1A);
            }
            return file;
        }

        private static BLL_PreImport Import(ESysDataType type, string files, Ui ui)
        {
            // Every run imports month 202401 for sales room 7.
            BLL_PreImport bll = new BLL_PreImport();
            bll.MD.SysDataType = type;
            bll.Import(202401, 7, files, ui);
            return bll;
        }

        [Fact]
        public void PreImportsAGbkTextFileOfSalesCleaningEachRow()
        {
            Ui ui = new Ui();
            // Data rows: a hyphenated ISBN with a " 著" author, an empty title, an ISBN of "无", and
            // a title starting with "挂历".
            string file = Text("12_202401_7_001_W.txt", "ISBN\t书名\t定价\t销量\t作者",
                "978-7-302-12345-3\t三体\t23.00\t5\t刘慈欣 著", "9787302123453\t\t23.00\t2\t", "无\t某书\t10\t1\t", "9787302123453\t挂历2024\t10\t1\t");
            BLL_PreImport bll = Import(ESysDataType.销售数据, file, ui);

            // Four records are read. One is staged, the empty title fails, and the bad ISBN and
            // the non-book make up the two not inserted.
            Assert.Equal(new object[] { false, "预入库完成", 4, 1, 1, 2, true },
                new object[] { bll.Ret.IsError, bll.Ret.Message, bll.RowCount, bll.SuccCount, bll.FailCount, bll.NoInsertCount, bll.IsEqualRowCount });
            // ISBN keeps the first 12 digits and ISBN13 the full number. PubName comes from the
            // 7302 prefix, and SaleNumList is 5 × 23 = 115.
            Assert.Equal("978730212345,9787302123453,三体,23,7302,刘慈欣,5,115,", Rows("SELECT ISBN, ISBN13, Title, Price, PubName, Author, SaleNum, SaleNumList, StockNum FROM PreImport_Data"));
            // PreFileTitle lists the mapped columns in file order, and the task sums the 115.
            Assert.Equal("站点甲,ISBN,Title,Price,SaleNum,Author,600,1,115", Rows("SELECT DataProducer, PreFileTitle, StatusID, DataCount, SumSaleNumList FROM PreImport_Task"));
            // The error keeps the raw line and names the file line, 3 when the title row counts as
            // 1.
            Assert.Equal("9787302123453\t\t23.00\t2\t,书名为空[3]", Rows("SELECT ErrInfo, Remark FROM OB_InputError"));
            Assert.Equal("978730212345,挂历2024", Rows("SELECT ISBN, Title FROM PreImport_NonBook"));
            Assert.Equal("ISBN解析异常:无 | 检测为非书", Rows("SELECT Remark FROM PreImport_Discard"));
            Assert.Equal("1,1,0", Rows("SELECT DataCount, ErrorCount, IsImportErrorData FROM PreImport_Log"));
            Assert.Contains("7:书名为空", ui.Messages);
            Assert.Equal(new[] { "7:1/1 ", "7:4/4" }, new[] { ui.Files, ui.LastRecord });
        }

        /// <summary>
        /// Each of the five files holds stock for room 7 in a different format, and the group
        /// configuration supplies the header names.
        /// </summary>
        [Fact]
        public void PreImportsStockFromXlsXlsxCsvDbfAndDbFiles()
        {
            string[] head = { "ISBN", "书名", "定价", "库存" };
            // The xls has a caption row above the header, so the title row must be found by its
            // names.
            string xls = Excel("12_202401_7_001_WS.xls", new[] { "门店库存表" }, head, new[] { "9787020000001", "甲", "10", "1" }, new[] { "9787020000001", "无货", "10", "0" });
            string xlsx = Excel("12_202401_7_002_WS.xlsx", head, new[] { "9787020000002", "乙", "20", "2" });
            // A quoted comma stays inside the title.
            string csv = Text("12_202401_7_003_WS.csv", "ISBN,书名,定价,库存", "9787020000003,\"活着,余华\",30,3");
            string dbf = Dbf("12_202401_7_004_WS.dbf", head, new[] { "9787020000004", "丁", "40", "4" });
            string db = Path.Combine(Dir, "12_202401_7_005_WS.db");
            using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + db))
            {
                conn.Open();
                // The database repeats one ISBN with stock 2 and 3; with IsSumSale these merge
                // into one row of 5.
                new SQLiteCommand("CREATE TABLE 库存表 (ISBN TEXT, 书名 TEXT, 定价 REAL, 库存 INT); INSERT INTO 库存表 VALUES ('9787020000005', '戊', 50, 2), ('9787020000005', '戊', 50, 3)", conn).ExecuteNonQuery();
            }
            Ui ui = new Ui();
            BLL_PreImport bll = new BLL_PreImport();
            // The reprint type is stored as SysDataType 2, whose essential fields are ISBN and
            // StockNum.
            bll.MD.SysDataType = ESysDataType.重印;
            bll.MD.IsSumSale = true;
            bll.Import(202401, 7, string.Join(";", xls, xlsx, csv, dbf, db), ui);

            Assert.Equal(new object[] { false, 6, 5, 1, true }, new object[] { bll.Ret.IsError, bll.RowCount, bll.SuccCount, bll.NoInsertCount, bll.IsEqualRowCount });
            Assert.Equal("甲,10,1,2 | 乙,20,2,2 | 活着,余华,30,3,2 | 丁,40,4,2 | 戊,50,5,2", Rows("SELECT Title, Price, StockNum, SysDataType FROM PreImport_Data ORDER BY ID"));
            // 10×1 + 20×2 + 30×3 + 40×4 + 50×5 = 550 over the five staged rows.
            Assert.Equal("600,5,550", Rows("SELECT StatusID, DataCount, SumSaleNumList FROM PreImport_Task"));
            // The stock-0 row is discarded, which is the one record not inserted.
            Assert.Equal("库存册数解析异常:0", Rows("SELECT Remark FROM PreImport_Discard"));
            Assert.Equal("7:1/5 7:2/5 7:3/5 7:4/5 7:5/5 ", ui.Files);
        }

        [Fact]
        public void ReImportsCorrectedErrorRowsFromXlsAndXlsx()
        {
            // Errors 5, 6 and 15 belong to room 7, and ProjectFieldSet gives the room's column
            // names for re-import.
            Sql(@"INSERT INTO OB_InputError (ErrorID, SalesRoomID, SaleDate, SysDataType, Remark) VALUES (5, 7, 202401, 0, '书名为空[3]'), (6, 7, 202401, 0, ''), (15, 7, 202401, 0, '');
                UPDATE PreImport_FileSet SET FileExt = 'XLS';
                INSERT INTO PreImport_ProjectFieldSet VALUES (7, 'ISBN', 'ISBN', 1), (7, 'Title', '书名', 2), (7, 'Price', '定价', 3), (7, 'SaleNum', '销量', 4);");
            string[] head = { "ErrorID", "SalesRoomID", "SaleDate", "文件", "原因", "ISBN", "书名", "定价", "销量" };
            // Error 5 is corrected, error 6 still lacks a title, error 9 is unknown, and the last
            // row names room 8.
            string xls = Excel("err.xls", head, new[] { "5", "7", "202401", "", "", "9787302123453", "三体", "23", "2" },
                new[] { "6", "7", "202401", "", "", "9787302123453", "", "23", "1" }, new[] { "9", "7", "202401", "", "", "9787302123453", "无此错误", "23", "1" },
                new[] { "5", "8", "202401", "", "", "9787302123453", "他店", "23", "1" });
            BLL_PreImport bll = new BLL_PreImport();
            bll.ImportError(202401, 7, xls, new Ui());
            Assert.Equal(new object[] { false, 4, 1, 1 }, new object[] { bll.Ret.IsError, bll.RowCount, bll.SuccCount, bll.FailCount });
            bll.ImportError(202401, 7, Excel("err.xlsx", head, new[] { "15", "7", "202401", "", "", "9787020000001", "活着", "20", "3" }), new Ui());

            Assert.Equal("5,三体,2 | 15,活着,3", Rows("SELECT ErrorID, Title, SaleNum FROM PreImport_Data ORDER BY ID"));
            // Errors 5 and 15 are removed once re-imported; error 6 stays because its row failed
            // again.
            Assert.Equal("6", Rows("SELECT ErrorID FROM OB_InputError"));
            // Each ImportError run adds a log row flagged as an error import.
            Assert.Equal("1,1,2 | 1,2,1", Rows("SELECT IsImportErrorData, DataCount, ErrorCount FROM PreImport_Log ORDER BY ID"));
        }

        [Fact]
        public void ChecksChosenFilesAndRecordsNewFieldNames()
        {
            string file = Excel("12_202401_7_001_W.xlsx", new[] { "ISBN", "书名", "定价", "销量", "备注" }, new[] { "9787302123453", "三体", "23", "5", "" });
            string errinfo;
            // The first check fails and records the unknown header "备注" for group 12 in
            // PreImport_FileField; the next check of the same file passes.
            Assert.False(new BLL_PreImport().CheckSelectedFiles(202401, 12, file + ";", false, out errinfo));
            Assert.Equal("配置信息异常;", errinfo);
            Assert.Equal("12,备注", Rows("SELECT * FROM PreImport_FileField"));
            Assert.True(new BLL_PreImport().CheckSelectedFiles(202401, 12, file, false, out errinfo));
            Assert.Equal("", errinfo);
        }

        private static string Check(int group, bool beforePreImport, params string[] files)
        {
            BLL_PreCheckFile check = new BLL_PreCheckFile(ESysDataType.销售数据) { IsCheckBeforePreImport = beforePreImport };
            // Each refusal is shown as type:file name:message, with refusals joined by " | ".
            return string.Join(" | ", check.CheckFile(group, files.ToList()).Select(e => e.ErrorType + ":" + Path.GetFileName(e.FileName) + ":" + e.ErrorMessage));
        }

        [Fact]
        public void CheckFileGivesTheReasonOfEachRefusal()
        {
            string good = Text("a.csv", "ISBN,书名,定价,销量", "9787302123453,三体,23,5");
            // A .doc name is refused by its type, with an empty message.
            Assert.Equal("文件类型不支持:b.doc:", Check(12, false, good, Path.Combine(Dir, "b.doc")));
            // Three columns against four configured fields counts as a parse failure.
            Assert.Equal("文件解析异常:c.csv:检测到文件列数不足或字段解析错误！", Check(12, false, good, Text("c.csv", "ISBN,书名,定价", "9787302123453,三体,23")));
            File.WriteAllText(Path.Combine(Dir, "d.xlsx"), "not a workbook");
            string bad = Check(12, false, Path.Combine(Dir, "d.xlsx"));
            // Only the prefix is fixed; the rest is the reader's own error text.
            Assert.True(bad.StartsWith("文件解析异常:d.xlsx:") && bad.Length > "文件解析异常:d.xlsx:".Length, bad);
            // "作者" replaces the essential "销量", so a required field is missing.
            Assert.Equal("配置信息异常:e.csv:文件中缺少必备字段或字段对应配置有误", Check(12, false, good, Text("e.csv", "ISBN,书名,定价,作者", "9787302123453,三体,23,刘慈欣")));
            Assert.Equal("配置信息异常:f.csv:配置有标题，但找不到标题行", Check(12, false, Text("f.csv", "9787302123453,三体,23,5")));
            // An unknown group gives a refusal with no file name.
            Assert.Equal("配置信息异常::找不到配置信息;", Check(99, false, good));

            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet();
            IRow header = sheet.CreateRow(0);
            foreach (string name in new[] { "ISBN", "书名", "定价", "销量" })
                header.CreateCell(header.Cells.Count).SetCellValue(name);
            // 65535 data rows plus the header make 65536, the .xls sheet limit.
            for (int r = 1; r <= 65535; r++)
                sheet.CreateRow(r).CreateCell(0).SetCellValue("9787302123453");
            string full = Path.Combine(Dir, "g.xls");
            using (FileStream fs = File.Create(full))
                book.Write(fs);
            // A full .xls is refused in an ordinary check, but it passes when the check runs just
            // before pre-import.
            Assert.Equal("XLS文件达到最大行数::", Check(12, false, full));
            Assert.Equal("", Check(12, true, full));
        }

        [Fact]
        public void JoinsATextRecordBrokenOverTwoLinesAndRefusesARepeatOrMisnamedImport()
        {
            Sql("INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID) VALUES (8, 12)");
            // The title is split over two lines; the reader joins them into one record, so two
            // data lines give one success and one union.
            string file = Text("12_202401_7_001_W.txt", "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t三", "体\t23\t5\t刘慈欣");
            BLL_PreImport bll = Import(ESysDataType.销售数据, file, new Ui());
            Assert.Equal(new object[] { 2, 1, 1, true }, new object[] { bll.RowCount, bll.SuccCount, bll.UnionCount, bll.IsEqualRowCount });
            Assert.Equal("三体,5", Rows("SELECT Title, SaleNum FROM PreImport_Data"));

            Ui ui = new Ui();
            // A second import of the same room and month is refused with code 3, and the message
            // also goes to Ui.
            bll = Import(ESysDataType.销售数据, file, ui);
            Assert.Equal(new object[] { 3, "已经做过预入库,不允许重复操作" }, new object[] { bll.Ret.Code, bll.Ret.Message });
            Assert.Equal("7:已经做过预入库,不允许重复操作", ui.Messages.Single());
            bll = new BLL_PreImport();
            string misnamed = Text("12_202401_8_001.txt", "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t三体\t23\t5\t刘慈欣");
            // A null Ui is accepted. A sales file named without a type suffix is refused with its
            // path in the message.
            bll.Import(202401, 8, misnamed, null);
            Assert.Equal(new object[] { 3, "[文件名称不正确]" + misnamed + ";" }, new object[] { bll.Ret.Code, bll.Ret.Message });
            Assert.Equal("1", Rows("SELECT COUNT(*) FROM PreImport_Data"));
        }

        [Fact]
        public void AFatalRowOrAStopRemovesTheRowsTheRunStaged()
        {
            Sql("INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID) VALUES (8, 12)");
            // The 2.5 sale count in the second data line is fatal.
            string[] lines = { "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t三体\t23\t5\t", "9787302123453\t活着\t20\t2.5\t", "9787302123453\t围城\t20\t1\t" };
            BLL_PreImport bll = Import(ESysDataType.销售数据, Text("12_202401_7_001_W.txt", lines), new Ui());
            // The run stops at the decimal count with code 4, after one success and one failure.
            Assert.Equal(new object[] { 4, "销售册数为小数，请调整后重新预入库", 1, 1 }, new object[] { bll.Ret.Code, bll.Ret.Message, bll.SuccCount, bll.FailCount });

            bll = new BLL_PreImport();
            // Room 8 stops at its first record. SuccCount is still 1, yet nothing remains staged,
            // and both tasks end in status 0.
            bll.Import(202401, 8, Text("12_202401_8_001_W.txt", lines[0], lines[1], lines[3]), new Ui { StopAtFirstRecord = true });
            Assert.Equal(1, bll.SuccCount);
            Assert.Equal("0", Rows("SELECT COUNT(*) FROM PreImport_Data"));
            Assert.Equal("7,0 | 8,0", Rows("SELECT SalesRoomID, StatusID FROM PreImport_Task ORDER BY SalesRoomID"));
        }

        [Fact]
        public void AWeeklyFileWithoutATypeSuffixAndAFileWithoutTitleRowAreRead()
        {
            // A weekly file needs no type suffix and is stored as SysDataType 1.
            BLL_PreImport bll = Import(ESysDataType.周销数据, Text("12_202401_7_001.txt", "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t三体\t23\t5\t刘慈欣"), new Ui());
            Assert.Equal(new object[] { false, 1 }, new object[] { bll.Ret.IsError, bll.SuccCount });
            // Without a title row, the columns are taken by their configured order 1 to 5.
            Sql("UPDATE PreImport_FileSet SET HasTitle = 0");
            bll = Import(ESysDataType.销售数据, Text("12_202401_7_001_W.csv", "9787020000001,活着,20,2,余华"), new Ui());
            Assert.Equal(new object[] { false, 1 }, new object[] { bll.Ret.IsError, bll.SuccCount });
            Assert.Equal("三体,5,刘慈欣,1 | 活着,2,余华,0", Rows("SELECT Title, SaleNum, Author, SysDataType FROM PreImport_Data ORDER BY ID"));
        }

        [Fact]
        public void ARefusedRepeatImportKeepsTheErrorRowsOfTheFirst()
        {
            string file = Text("12_202401_7_001_W.txt", "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t三体\t23\t5\t", "9787020000001\t\t20\t1\t");
            Import(ESysDataType.销售数据, file, new Ui());
            Assert.Equal(3, Import(ESysDataType.销售数据, file, new Ui()).Ret.Code);
            // The refused repeat leaves the first run's error row in place.
            Assert.Equal("书名为空[3]", Rows("SELECT Remark FROM OB_InputError"));
        }

        [Fact]
        public void AnErrorWhileShowingProgressStopsTheRunAndNoLineIsReadTwice()
        {
            // The failure at record 2 ends the run with the exception's message; records 1 and 2
            // stay staged once each, and "围城" is never read.
            BLL_PreImport bll = Import(ESysDataType.销售数据, Text("12_202401_7_001_W.txt", "ISBN\t书名\t定价\t销量\t作者",
                "9787302123453\t三体\t23\t5\t", "9787302123453\t活着\t20\t2\t", "9787302123453\t围城\t20\t1\t"), new Ui { FailAtRecord = 2 });
            Assert.Equal(new object[] { true, "进度窗口已关闭" }, new object[] { bll.Ret.IsError, bll.Ret.Message });
            Assert.Equal("三体 | 活着", Rows("SELECT Title FROM PreImport_Data ORDER BY ID"));
        }

        [Fact]
        public void AUtf16TextFileIsKnownByItsByteOrderMark()
        {
            string file = Path.Combine(Dir, "u.txt");
            // Encoding.Unicode writes a UTF-16 little-endian byte order mark, which GetType
            // recognises.
            File.WriteAllText(file, "书名\t定价\r\n", Encoding.Unicode);
            Assert.Equal(Encoding.Unicode, EncodingType.GetType(file));
        }

        [Fact]
        public void AnXlsxReImportSkipsEveryRowOfAnotherSalesRoom()
        {
            // The two empty-title rows become errors 1 and 2 of room 7.
            Import(ESysDataType.销售数据, Text("12_202401_7_001_W.txt", "ISBN\t书名\t定价\t销量\t作者", "9787302123453\t\t23\t2\t", "9787020000001\t\t20\t1\t"), new Ui());
            string[] head = { "ErrorID", "SalesRoomID", "SaleDate", "文件", "原因", "ISBN", "书名", "定价", "销量", "作者", "库存" };
            new BLL_PreImport().ImportError(202401, 7, Excel("err.xlsx", head, new[] { "1", "7", "202401", "", "", "9787302123453", "三体", "23", "2", "", "" },
                new[] { "2", "8", "202401", "", "", "9787020000001", "他店", "20", "1", "", "" }), new Ui());
            Assert.Equal("三体", Rows("SELECT Title FROM PreImport_Data"));
            // Error 2 stays because its corrected row names room 8.
            Assert.Equal("2", Rows("SELECT ErrorID FROM OB_InputError"));
        }
    }
}
