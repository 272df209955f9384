/*
 * Checks the FTP service helpers against the shared test server, plus the file, serialization,
 * zip, process and text helpers of BLL_GlbFunc. Every test runs on the fresh folder and database
 * that TestDb provides. In the FTP calls the last argument picks the account: 1 is expected to
 * write, and 2 only to read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using OBModel;
using PELTEZO;
using PELTEZO.Common;
using Xunit;

namespace PELTEZO.Tests
{
    public class UtilityTests : TestDb
    {
        [Fact]
        public void FtpTransferWithTheReadWriteAndReadOnlyAccounts()
        {
            // A random subfolder keeps this test apart from others on the shared server.
            string root = Servers.Ftp + "/t" + Guid.NewGuid().ToString("N").Substring(0, 8);
            string local = Path.Combine(Dir, "a.txt");
            File.WriteAllText(local, "书目");
            // Taking the text after the server URL and its slash leaves the bare folder name,
            // which is created under the server root.
            Assert.True(BLL_FtpService.CreateSubDirectory(Servers.Ftp, root.Substring(Servers.Ftp.Length + 1), 1));
            Assert.True(BLL_FtpService.CreateSubDirectory(root, "b1", 1));
            // Creating a folder that already exists still reports success.
            Assert.True(BLL_FtpService.CreateSubDirectory(root, "b1", 1));
            Assert.True(BLL_FtpService.DirectoryExists(root, "b1", 2));
            Assert.Equal(new List<string> { "b1" }, BLL_FtpService.GetDirectoryList(root, 2));
            Assert.True(BLL_FtpService.UploadFile(local, root + "/b1/b1", 1));
            Assert.True(BLL_FtpService.UploadFile(local, root + "/a.txt", 1));
            // Only plain files are listed: the folder b1 is left out.
            Assert.Equal(new List<string> { "a.txt" }, BLL_FtpService.GetFileList(root, 2));
            Assert.True(BLL_FtpService.FileExists(root + "/b1/b1", 2));
            Assert.False(BLL_FtpService.FileExists(root + "/b1/none", 2));
            string copy = Path.Combine(Dir, "copy.txt");
            // Gives the download a local file with other content to overwrite.
            File.WriteAllText(copy, "old");
            Assert.True(BLL_FtpService.DownloadFile(root + "/b1/b1", copy, 2));
            Assert.Equal("书目", File.ReadAllText(copy));

            // A write with the read-only account throws instead of returning false, while a
            // non-FTP address returns false.
            Assert.ThrowsAny<Exception>(() => BLL_FtpService.UploadFile(local, root + "/c.txt", 2));
            Assert.False(BLL_FtpService.UploadFile(local, "http://127.0.0.1/c.txt", 1));
            Assert.False(BLL_FtpService.DeleteFile(root + "/a.txt", 2));
            Assert.True(BLL_FtpService.DeleteFile(root + "/a.txt", 1));
            Assert.Empty(BLL_FtpService.GetFileList(root, 2));
            // A folder that does not exist gives an empty list rather than an error.
            Assert.Empty(BLL_FtpService.GetFileList(Servers.Ftp + "/none", 2));
        }

        [Fact]
        public void DeleteCommandFileAndFolderCheckOnTheFtpServer()
        {
            string folder = "d" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, folder));
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
            BLL_GlbFunc.SendDeleteImageFileCommand(Servers.Ftp + "/" + folder + "/", "10.jpg");
            // The delete command is a file named after the image plus .delete; its content is the
            // command file's own full FTP URL.
            Assert.Equal(Servers.Ftp + "/" + folder + "/10.jpg.delete", File.ReadAllText(Path.Combine(Servers.FtpRoot, folder, "10.jpg.delete")));
            Assert.False(BLL_GlbFunc.CheckFtpFolderExists(1, folder));
            Assert.True(BLL_GlbFunc.CheckFtpFolderExists(1, folder + "x"));
        }

        [Fact]
        public void FileUtilities()
        {
            File.WriteAllText(Path.Combine(Dir, "123.jpg"), "");
            File.WriteAllText(Path.Combine(Dir, "x_45.jpg"), "");
            File.WriteAllText(Path.Combine(Dir, "9787020002207_25.5.jpg"), "");
            File.WriteAllText(Path.Combine(Dir, "12_3.txt"), "");
            // Two of the three .jpg names count as book-ID images.
            Assert.Equal(2, BLL_GlbFunc.SearchFile(Dir, SFType.BookID, "jpg", "").Count);
            // With "_" as separator, only the ISBN_price name matches.
            Assert.Equal("9787020002207_25.5.jpg", Path.GetFileName(Assert.Single(BLL_GlbFunc.SearchFile(Dir, SFType.ISBNAPrice, "jpg", "_"))));
            // Maps each file name without extension to its extension.
            Assert.Equal(".txt", BLL_GlbFunc.SearchFileEx(Dir, SFType.SysIdASerNo, "txt", "_")["12_3"]);
            // Five files, although only four are written here, because the folder also holds what
            // TestDb's setup created.
            Assert.Equal(5, BLL_GlbFunc.SearchFileEx(Dir, SFType.AllFile, "", "").Count);
            // A missing folder yields null, not an empty list.
            Assert.Null(BLL_GlbFunc.SearchFile(Path.Combine(Dir, "none"), SFType.AllFile, "", ""));

            string data = Path.Combine(Dir, "list.bin");
            BLL_GlbFunc.Serialize(new List<string> { "a", "b" }, data);
            Assert.Equal(new List<string> { "a", "b" }, BLL_GlbFunc.DeSerialize<List<string>>(data));
            // A missing file raises exactly Exception, not a subtype.
            Assert.Throws<Exception>(() => BLL_GlbFunc.DeSerialize<List<string>>(data + "x"));

            BLL_GlbFunc.InitSystemConfig();
            List<string> progress = new List<string>();
            // Returns the zip's path; progress messages go to the callback, and the last reports
            // success.
            string zip = BLL_GlbFunc.ZipFile(data, "list.bin", progress.Add);
            Assert.Equal("文件压缩成功！", progress[progress.Count - 1]);
            using (ZipArchive archive = ZipFile.OpenRead(zip))
                Assert.Equal("list.bin", Assert.Single(archive.Entries).Name);
            BLL_GlbFunc.ClearTempDirectory();
            Assert.Empty(Directory.GetFiles(BLL_GlbVar.Glb_TempFileDir));
            Directory.CreateDirectory(Path.Combine(Dir, "sub"));
            File.WriteAllText(Path.Combine(Dir, "sub", "f"), "");
            // Files in subfolders are removed as well.
            BLL_GlbFunc.ClearDirectory(new DirectoryInfo(Dir));
            Assert.Empty(Directory.GetFiles(Dir, "*", SearchOption.AllDirectories));
            Assert.False(BLL_GlbFunc.StartProcess(Path.Combine(Dir, "none.exe"), null));
            // A missing executable gives false; an existing one with arguments gives true.
            Assert.True(BLL_GlbFunc.StartProcess("/bin/true", new[] { "a", "b" }));
            // These calls are only required not to throw.
            BLL_GlbVar.LogInfo("日志");
            BLL_GlbFunc.WriteLog("trace");
        }

        [Fact]
        public void TextUtilities()
        {
            // With false, a break after text not ending in 。 is dropped and the break after 。
            // becomes CRLF; with true, each break becomes CRLF.
            Assert.Equal("第一行第二行。\r\n第三行", BLL_GlbFunc.DeleteInvalidLinefeed("第一行\n第二行。\n第三行", false));
            Assert.Equal("a\r\nb", BLL_GlbFunc.DeleteInvalidLinefeed("a\nb", true));
            // Trims the ends, turns the bullet into a middle dot, and drops the zero-width space
            // and the backslash.
            Assert.Equal("约翰·史密斯", BLL_GlbFunc.SpecialStringReplace(" 约翰•史密\u200B斯\\ "));
            // The list counts as a header row with "dj" in it, but not with only title and author
            // names.
            Assert.True(BLL_GlbFunc.CheckHaveFieldNameRow(new List<string> { "书名", "dj" }));
            Assert.False(BLL_GlbFunc.CheckHaveFieldNameRow(new List<string> { "书名", "作者" }));
            Assert.True(BLL_GlbFunc.CompareTwoListString(new List<string> { "a", "b" }, new List<string> { "b", "a" }));
            // Repeated items count: two "a" do not equal "a" and "b".
            Assert.False(BLL_GlbFunc.CompareTwoListString(new List<string> { "a", "a" }, new List<string> { "a", "b" }));
            // Returns the year and a two-digit week; the last days of one year can fall in week 01
            // of the next.
            Assert.Equal("202601", BLL_GlbFunc.GetBookDate("2025-12-29"));
            Assert.Equal("202551", BLL_GlbFunc.GetBookDate("2025-12-21"));
            Assert.Equal("202651", BLL_GlbFunc.GetBookDate("2026-12-14"));
            Assert.Equal(BLL_GlbFunc.GetBookDate(DateTime.Now.ToString("yyyy-MM-dd")), BLL_GlbFunc.GetBookDate());
            DateTime monday = BLL_GlbFunc.getMondayDay();
            Assert.Equal(DayOfWeek.Monday, monday.DayOfWeek);
            Assert.InRange((DateTime.Now - monday).TotalDays, 0, 7);
            Assert.Equal("A", BLL_GlbFunc.Chr(65));
            Assert.Equal(97, BLL_GlbFunc.Asc('a'));
            // The required columns missing from the headers are joined with commas; here only an
            // isbn header is given.
            Assert.Equal("书名,定价", new OBCols().NotExistsNeedCol(new List<MD_DataPreEnter.HeaderInfo> { new MD_DataPreEnter.HeaderInfo { Field_Cn = "isbn" } }));

            DataTable ids = new DataTable();
            ids.Columns.Add("ID");
            ids.Rows.Add("1");
            ids.Rows.Add(DBNull.Value);
            // The DBNull row is skipped, so asking for five from one valid ID returns just that
            // ID.
            Assert.Equal("1", BLL_GlbFunc.GetRandomIDValues(ids, "ID", 5));
            ids.Rows[1][0] = "2";
            ids.Rows.Add("3");
            string[] picked = BLL_GlbFunc.GetRandomIDValues(ids, "ID", 2).Split(',');
            // Two picks from three IDs are distinct.
            Assert.Equal(2, new HashSet<string>(picked).Count);
        }
    }
}
