/*
 * Exercises BLL_AutoSubmitControl, BLL_AB_FileInfo and BLL_BookSendFailed on seeded rows and on
 * real files under temporary folders. The drop folder setting is written once by the static
 * constructor, before any test instance exists, and the folder is deleted in each Dispose before
 * the base class cleans up. Put writes a file and returns its path, and Cell reads one value from
 * a query. ServerDir must run before a BLL_AB_FileInfo is built, because ServerFileFolder is
 * expected to equal the folder it registers.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using OBModel;
using OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;
using OBModel._09AdvancedBook.Collect;
using OBModel.BookQry;
using OBModel.Enum;
using PELTEZO._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;
using PELTEZO._09AdvancedBook.Collect;
using PELTEZO.BookQry;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Issue 17: auto-submitted sales files, advanced-book file collection, failed book sends.</summary>
    public class AutoSubmitTests : TestDb
    {
        /// <summary>The drop folder (setting T8_DownloadDir), read once by BLL_AutoSubmitControl.</summary>
        private static readonly string Drop = Path.Combine(Path.GetTempPath(), "t8drop_" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// A static constructor runs once, before the first instance, so the setting exists before
        /// any test builds a BLL_AutoSubmitControl. The Guid keeps the folder name unique.
        /// </summary>
        static AutoSubmitTests()
        {
            CommonLib.GlbFuncIntf.WriteCfgByString("T8_DownloadDir", Drop);
        }

        /// <summary>
        /// xUnit disposes each test's instance, so the shared drop folder is removed after every
        /// test, and Put recreates whatever subfolders the next test needs.
        /// </summary>
        public override void Dispose()
        {
            if (Directory.Exists(Drop))
                Directory.Delete(Drop, true);
            base.Dispose();
        }

        /// <summary>
        /// Creates the folder when missing, overwrites any file of that name and returns the full
        /// path.
        /// </summary>
        private static string Put(string dir, string name, string text)
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), text);
            return Path.Combine(dir, name);
        }

        /// <summary>
        /// Takes the first column of the first row. A query that returns no rows throws here.
        /// </summary>
        private static object Cell(string sql)
        {
            return BLL_GlbFunc.TestGetTable(sql).Rows[0][0];
        }

        [Fact]
        public void LanDownLoadCopiesTheGroupsFilesOfTheDay()
        {
            // The drop subfolder is named from SysFlag, with an S suffix for store data. Only
            // files starting with the date and group number are expected to be copied, whatever
            // their extension, so the group 4 file stays behind.
            Put(Path.Combine(Drop, "SalesRoomData7S"), "20240101_3.xls", "sales");
            Put(Path.Combine(Drop, "SalesRoomData7S"), "20240101_3.txt", "note");
            Put(Path.Combine(Drop, "SalesRoomData7S"), "20240101_4.xls", "other group");
            Put(Path.Combine(Drop, "SalesRoomData7"), "20240101_3.xls", "local");
            string local = Path.Combine(Dir, "down");
            // A stale file of the same name in the target shows that copying overwrites.
            Put(local, "20240101_3.xls", "old");

            BLL_AutoSubmitControl bll = new BLL_AutoSubmitControl();
            bll.MD.SysFlag = "7";
            bll.MD.SysDataType = ESysDataType.Store;
            Assert.Equal("下载成功", bll.LanDownLoad(local, 20240101, 3));
            Assert.Equal("sales", File.ReadAllText(Path.Combine(local, "20240101_3.xls")));
            Assert.Equal("note", File.ReadAllText(Path.Combine(local, "20240101_3.txt")));
            Assert.False(File.Exists(Path.Combine(local, "20240101_4.xls")));

            // With the Local data type the folder without the suffix is read, and its file
            // replaces the earlier copy.
            bll.MD.SysDataType = ESysDataType.Local;
            Assert.Equal("下载成功", bll.LanDownLoad(local, 20240101, 3));
            Assert.Equal("local", File.ReadAllText(Path.Combine(local, "20240101_3.xls")));
        }

        [Fact]
        public void LanDownLoadReportsAMissingFileOrFolder()
        {
            Put(Path.Combine(Drop, "SalesRoomData8S"), "20240102_3.xls", "another day");
            BLL_AutoSubmitControl bll = new BLL_AutoSubmitControl();
            bll.MD.SysFlag = "8";
            bll.MD.SysDataType = ESysDataType.Store;
            // The folder exists but holds no file for that day and group, so a fixed failure
            // message comes back and the local folder is never created.
            Assert.Equal("下载失败,文件不存在", bll.LanDownLoad(Path.Combine(Dir, "down"), 20240101, 3));
            Assert.False(Directory.Exists(Path.Combine(Dir, "down")));

            // Flag 9 has no drop folder at all, which yields the other failure message with
            // details appended.
            bll.MD.SysFlag = "9";
            Assert.StartsWith("下载失败,详细信息:", bll.LanDownLoad(Path.Combine(Dir, "down"), 20240101, 3));
        }

        [Fact]
        public void ScanStopsOnTheDaysFlagAndClosesTheDay()
        {
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO AutoSubmitControl VALUES (20240101, 1, 0), (20240102, 0, 0)");
            BLL_AutoSubmitControl bll = new BLL_AutoSubmitControl();
            Func<int, bool> stop = day => bll.StopCheckScanData(new MD_AutoSubmitControl { SaleDate = day });
            // Day 20240101 is expected to stop scanning. Day 20240102 and a day with no row do
            // not.
            Assert.True(stop(20240101));
            Assert.False(stop(20240102));
            Assert.False(stop(20240103));
            Assert.True(bll.CheckIsHasStopScan(new MD_AutoSubmitControl()));

            // ProcessClose succeeds for a day with no row as well. The count of 3 means days
            // 20240101 and 20240103 end up closed, and 20240102 is counted only by its date.
            Assert.True(bll.ProcessClose(20240101));
            Assert.True(bll.ProcessClose(20240103));
            Assert.Equal(3, Convert.ToInt32(Cell("SELECT COUNT(*) FROM AutoSubmitControl WHERE IsClose = 1 OR SaleDate = 20240102")));
            // Closing a day leaves its stop flag in force.
            Assert.True(stop(20240101));

            BLL_GlbFunc.ExecuteNonQuery("UPDATE AutoSubmitControl SET StopScan = 0");
            Assert.False(bll.CheckIsHasStopScan(new MD_AutoSubmitControl()));
        }

        /// <summary>
        /// Registers a server folder in Sys_ControlInfo with a trailing separator, because the
        /// tests append file names by plain concatenation. It then reloads the system
        /// configuration, which is why BLL_AB_FileInfo sees the folder, and empties the temp
        /// directory.
        /// </summary>
        private string ServerDir()
        {
            string srv = Path.Combine(Dir, "srv") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(srv);
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_ControlInfo VALUES (9, 1, '" + srv + "')");
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
            return srv;
        }

        [Fact]
        public void AdvancedBookFilesAreCommittedAndDownloadedBack()
        {
            string srv = ServerDir();
            string xls = Put(Path.Combine(Dir, "in"), "a.xls", "xls data");
            string rar = Put(Path.Combine(Dir, "in"), "b.rar", "rar data");
            BLL_AB_FileInfo bll = new BLL_AB_FileInfo();
            Assert.Equal(srv, bll.ServerFileFolder);
            MD_AB_FileInfo task = new MD_AB_FileInfo { UserID = "u1" };
            // DataCommit fills task.sysId with the new id. With two files, each gets a letter in
            // list order, A then B: the xls is stored zipped and the rar is copied as it is.
            bll.DataCommit(task, new List<string> { xls, rar });

            Assert.Equal(1, task.sysId);
            Assert.True(File.Exists(srv + "1_A.xls.zip"));
            Assert.Equal("rar data", File.ReadAllText(srv + "1_B.rar"));
            DataRow row = BLL_GlbFunc.TestGetTable("SELECT * FROM AB_FileInfo").Rows[0];
            // The task row records status 20, the file count, the source paths joined by commas,
            // and a size in megabytes to two decimals, which is 0.00 for these few bytes.
            Assert.Equal(20, Convert.ToInt32(row["StatusID"]));
            Assert.Equal(2, Convert.ToInt32(row["FileNum"]));
            Assert.Equal(xls + "," + rar, row["FileNames"]);
            Assert.Equal("0.00(MB)", row["FileSize"]);
            Assert.Equal("A xls,B rar", Cell("SELECT group_concat(FileID || ' ' || FileExt) FROM AB_FileDetail WHERE sysId = 1"));

            // The user changes before a new BLL_AB_FileInfo is created, so the download can be
            // seen recording its user.
            BLL_GlbFunc.SetUserInfo(new MD_User("u9", "li", "", ""));
            BLL_AB_FileInfo down = new BLL_AB_FileInfo();
            down.MD.SaveFilePathDic = Path.Combine(Dir, "save") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(down.MD.SaveFilePathDic);
            // DownLoadFile returns the number of files. It names each one from the first argument
            // plus the letter, then underscore, date, underscore and task id, unzipping the xls.
            // True records the downloading user, while false leaves DownUserID null, as the next
            // test checks.
            Assert.Equal(2, down.DownLoadFile(7, 1, 20150101, true));
            Assert.Equal("xls data", File.ReadAllText(down.MD.SaveFilePathDic + "7A_20150101_1.xls"));
            Assert.Equal("rar data", File.ReadAllText(down.MD.SaveFilePathDic + "7B_20150101_1.rar"));
            Assert.Equal("u9", Cell("SELECT DownUserID FROM AB_FileInfo WHERE sysId = 1"));
        }

        [Fact]
        public void OneFileTaskHasNoLetterAndMissingFilesStopTheJob()
        {
            string srv = ServerDir();
            string csv = Put(Path.Combine(Dir, "in"), "c.csv", "csv data");
            BLL_AB_FileInfo bll = new BLL_AB_FileInfo();
            // A missing file in the list makes DataCommit throw, and no task row is left behind.
            Assert.Throws<Exception>(() => bll.DataCommit(new MD_AB_FileInfo(), new List<string> { csv, csv + ".gone" }));
            Assert.Equal(0, Convert.ToInt32(Cell("SELECT COUNT(*) FROM AB_FileInfo")));

            MD_AB_FileInfo task = new MD_AB_FileInfo();
            // With a single file, neither the stored name nor the downloaded name carries a
            // letter.
            bll.DataCommit(task, new List<string> { csv });
            Assert.True(File.Exists(srv + task.sysId + ".csv.zip"));
            bll.MD.SaveFilePathDic = Path.Combine(Dir, "save") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(bll.MD.SaveFilePathDic);
            Assert.Equal(1, bll.DownLoadFile(7, task.sysId, 20150101, false));
            Assert.Equal("csv data", File.ReadAllText(bll.MD.SaveFilePathDic + "7_20150101_" + task.sysId + ".csv"));
            Assert.IsType<DBNull>(Cell("SELECT DownUserID FROM AB_FileInfo"));

            // Once the stored zip is gone DownLoadFile throws, and the message names the target
            // file it was writing.
            File.Delete(srv + task.sysId + ".csv.zip");
            Exception ex = Assert.Throws<Exception>(() => bll.DownLoadFile(8, task.sysId, 20150101, false));
            Assert.Contains("8_20150101_" + task.sysId + ".csv", ex.Message);
        }

        [Fact]
        public void FailedSendsAreListedWithInvalidCharactersMarked()
        {
            // Row 1 holds control characters: a vertical tab in the name, CR LF in the author, and
            // CR LF plus a unit separator in the summary. In the name and author each of them
            // becomes the marker. The summary keeps CR LF and marks only the unit separator.
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO OB_SendBookInfo VALUES
                (1, 101, '9787020002207', '红楼梦' || char(11) || '程甲本影印版上下两册全套精装', 'A' || char(13) || char(10) || 'B', '人民文学出版社', '一行' || char(13) || char(10) || '二行' || char(31), 2, 'err', 0, '2024-01-01'),
                (2, 102, '9787020002208', '西游记', 'W', 'P', NULL, 1, NULL, 0, '2024-01-01');
                INSERT INTO OB_SendBookCover VALUES (1, 101, 2, 'ftp err', 0, '2024-01-01'), (2, 102, 1, NULL, 0, '2024-01-01')");
            // An empty query object returns the SendState 2 rows from both tables. The SendState 1
            // rows are left out, and the cover row carries the same book details as the book row.
            DataTable table = new BLL_BookSendFailed().GetSendFaildTable(new MD_BookSendFailedQry());

            Assert.Equal(2, table.Rows.Count);
            foreach (DataRow row in table.Rows)
            {
                Assert.Equal("红楼梦<<<---->>>程甲本影印版上下两册全套精装", row["BookName"]);
                Assert.Equal("A<<<---->>><<<---->>>B", row["Author"]);
                Assert.Equal("一行\r\n二行<<<---->>>", row["Summary"]);
                Assert.Equal("9787020002207", row["ISBN"]);
            }
            Assert.Equal("OB_SendBookCover", table.Rows[1]["TableName"]);
        }

        [Fact]
        public void FailedSendsAreFlaggedAndResent()
        {
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO OB_SendBookInfo (SEQID_BOOK, BookID, SendState, ReSendFlag) VALUES (1, 101, 2, 0), (2, 102, 2, 0), (3, 103, 2, 0);
                INSERT INTO OB_SendBookCover (SEQID_BOOK, BookID, SendState, ReSendFlag) VALUES (1, 101, 2, 0);
                INSERT INTO OB_SendFtpAccount VALUES (1, 'ftp://127.0.0.1/', 'admine', 'pw', 1), (2, 'ftp://127.0.0.1/', 'old', 'pw', 0)");
            BLL_BookSendFailed bll = new BLL_BookSendFailed();
            // The first call lists both accounts. The second keeps one account and returns two
            // columns.
            Assert.Equal(2, bll.GetFtpAccountTable(true, false).Rows.Count);
            DataTable used = bll.GetFtpAccountTable(false, true);
            Assert.Equal(1, used.Rows.Count);
            Assert.Equal(2, used.Columns.Count);

            // SetReSend flags the listed ids in the named table. Sys_User as the table name is
            // refused with false.
            Assert.True(bll.SetReSend(ReSendType.ReSend, new List<int> { 1, 2 }, "OB_SendBookInfo"));
            Assert.Equal(2, Convert.ToInt32(Cell("SELECT SUM(ReSendFlag) FROM OB_SendBookInfo")));
            Assert.False(bll.SetReSend(ReSendType.ReSend, new List<int> { 1 }, "Sys_User"));

            // Resend works once per row: a repeated call for the same id returns false. Afterwards
            // the book and cover rows are back at SendState 0, and the failed list shows only
            // books 2 and 3.
            Assert.True(bll.Resend(1, SendFaildType.Book));
            Assert.False(bll.Resend(1, SendFaildType.Book));
            Assert.True(bll.Resend(1, SendFaildType.Cover));
            Assert.Equal("0 0", Cell("SELECT (SELECT SendState FROM OB_SendBookInfo WHERE SEQID_BOOK = 1) || ' ' || (SELECT SendState FROM OB_SendBookCover)"));
            Assert.Equal(2, new BLL_BookSendFailed().GetSendFaildTable(new MD_BookSendFailedQry()).Rows.Count);
        }
    }
}
