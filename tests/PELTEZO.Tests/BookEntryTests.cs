/*
 * Tests entering pre-catalogued books together with their staged covers, the background retry of
 * failed cover moves, deleting and exporting a cover, and uploading covers and other book images
 * as tasks. OB_BookImagePath rows point every image kind at folders under a random root on the FTP
 * server, so OnFtp can check the files directly on disk. Uploaded files land in a folder named by
 * today's date, kept in mDay. The error file in the application folder is deleted before and after
 * each test, because the retry test asserts that it appears.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using OBModel;
using PELTEZO.Common.BookImage;
using PELTEZO.DataEnter;
using PELTEZO.DataProcess;
using Xunit;

namespace PELTEZO.Tests
{
    public class BookEntryTests : TestDb
    {
        /// <summary>
        /// A random eight-character root per instance keeps each test's FTP folders apart.
        /// </summary>
        private readonly string mRoot = "ent" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string mDay = DateTime.Now.ToString("yyyyMMdd");
        /// <summary>
        /// The file where failed moves are recorded for retry.
        /// </summary>
        private static readonly string ErrFile = AppDomain.CurrentDomain.BaseDirectory + "UpLoadErr.ser";

        /// <summary>The image folders on the tests' FTP server, a user, and books 11-13 waiting to be entered.</summary>
        public BookEntryTests()
        {
            // For each kind, the ToProcess row is the FTP folder that uploads go to, and the
            // ToShow row is an HTTP URL for the same relative folder.
            foreach (string kind in new[] { "Cover", "Image", "Copyright" })
                BLL_GlbFunc.ExecuteNonQuery(string.Format("INSERT INTO OB_BookImagePath VALUES ('{0}ToProcess', '{1}/{2}/{0}/'), ('{0}ToShow', '{3}/{2}/{0}/')", kind, Servers.Ftp, mRoot, Servers.Http.Url));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookImagePath VALUES ('WaitToEnterCover', '" + Servers.Ftp + "/" + mRoot + "/wait/')");
            foreach (string dir in new[] { "Cover", "Image", "Copyright", "wait" })
                Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, mRoot, dir));
            // Books 11 and 12 share an ISBN. Book 13's publisher has no BaseInfo_Publish row,
            // which the entry test expects to fail.
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO BaseInfo_Publish (publishID, publishName) VALUES (1, '甲出版社');
                INSERT INTO OB_PreBookInfo (BookID, ISBN, Title, Price, PublishName) VALUES (11, '9787000000011', '书一', 39.8, '甲出版社'),
                (12, '9787000000011', '书二', 39.8, '甲出版社'), (13, '9787000000013', '书三', 20, '乙出版社')");
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "用户", "", ""));
            // The analyse URL points at the test HTTP server for BLL_BookImageAnalyse.
            // InitSystemConfig reloads the settings after the inserts above.
            CommonLib.GlbFuncIntf.WriteCfgByString("BookImageAnalyseUrl", Servers.Http.Url + "/bookimage-analyse");
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
            File.Delete(ErrFile);
        }

        public override void Dispose()
        {
            File.Delete(ErrFile);
            base.Dispose();
        }

        /// <summary>A small bitmap (over the 1 KB uploads ask for) under any name.</summary>
        private string MakeImage(string file, int seed)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            using (Bitmap bmp = new Bitmap(40, 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.FromArgb(seed * 40 % 256, 90, 200));
                bmp.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        private string OnFtp(params string[] parts)
        {
            // Maps parts under this test's root to a local path, since the FTP server serves
            // Servers.FtpRoot.
            return Path.Combine(new[] { Servers.FtpRoot, mRoot }.Concat(parts).ToArray());
        }

        private string Rows(string sql)
        {
            // Flattens a query to text: columns joined by commas, rows by semicolons, and an empty
            // string when there are no rows.
            return string.Join(";", BLL_GlbFunc.TestGetTable(sql).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        [Fact]
        public void EnterBooksAndMoveTheirStagedCovers()
        {
            byte[] cover = File.ReadAllBytes(MakeImage(OnFtp("wait", "7_1.jpg"), 1));
            MakeImage(OnFtp("wait", "7_2.jpg"), 2);
            string data, pic;
            using (BLL_DataEnterDetail bll = new BLL_DataEnterDetail())
            {
                bll.InitFiles();
                // A staged cover is named by source system and source book id. Entering moves it
                // into today's cover folder under the new BookID, read from _task.bookId, and
                // removes it from the wait folder.
                bll.DataEnter(11, 7, 1, out data, out pic);
                Assert.Equal("入库成功|导入成功", data + "|" + pic);
                int id = bll._task.bookId;
                Assert.Equal(cover, File.ReadAllBytes(OnFtp("Cover", mDay, id + ".jpg")));
                Assert.False(File.Exists(OnFtp("wait", "7_1.jpg")));
                Assert.Equal(id + ",9787000000011,书一,1", Rows("SELECT BookID, ISBN, Title, PublishID FROM OB_BookInfo"));
                // The cover row links back to source system 7 and source book 11, with SupID 1 and
                // CoverFlag 0.
                Assert.Equal(id + "," + mDay + "," + id + ".jpg,0,1,7,11", Rows("SELECT BookID, InputDate, FileName, CoverFlag, SupID, SrcSysID, SrcBookID FROM OB_BookCoverImage"));
                Assert.Equal(id + ",u1", Rows("SELECT EnterBookID, EnterUserID FROM OB_PreBookInfo WHERE BookID = 11"));

                // another book of the same ISBN: its own staged cover is dropped
                bll.DataEnter(12, 7, 2, out data, out pic);
                Assert.Equal("入库成功|一号多书", data + "|" + pic);
                Assert.False(File.Exists(OnFtp("wait", "7_2.jpg")));
                // With no staged file for 7_9 the cover result is empty, and a direct ImageEnter
                // is refused once the book already has a cover.
                bll.DataEnter(11, 7, 9, out data, out pic);
                Assert.Equal("入库成功|", data + "|" + pic);
                Assert.Equal("封面已存在", bll.ImageEnter(id, "7_5.jpg", 7, 11));

                // An unmatched publisher and an unknown BookID each give their own message, and
                // neither adds a cover row.
                bll.DataEnter(13, 7, 3, out data, out pic);
                Assert.Equal("未对应出版社|", data + "|" + pic);
                bll.DataEnter(99, 7, 4, out data, out pic);
                Assert.Equal("未找到书目|", data + "|" + pic);
                Assert.Equal("1", Rows("SELECT COUNT(*) FROM OB_BookCoverImage"));

                // a staged cover that is not a jpg: the record names the file as it is stored
                MakeImage(OnFtp("wait", "7_6.png"), 5);
                // ImageEnter takes the BookID from the caller, so book 60 need not exist in
                // OB_BookInfo.
                Assert.Equal("导入成功", bll.ImageEnter(60, "7_6.png", 7, 6));
                Assert.Equal("60.png", Rows("SELECT FileName FROM OB_BookCoverImage WHERE BookID = 60"));
                Assert.True(File.Exists(OnFtp("Cover", mDay, "60.png")));
            }
        }

        [Fact]
        public void AFailedMoveIsRetriedInTheBackground()
        {
            // Both staged files are moved away before entering, so each move fails and is written
            // to the error file.
            string staged = MakeImage(OnFtp("wait", "8_1.jpg"), 3);
            byte[] cover = File.ReadAllBytes(staged);
            string other = MakeImage(OnFtp("wait", "8_2.jpg"), 4);
            string data, pic;
            using (BLL_DataEnterDetail second = new BLL_DataEnterDetail())
            using (BLL_DataEnterDetail bll = new BLL_DataEnterDetail())
            {
                bll.InitFiles();
                File.Move(staged, staged + ".away");
                File.Move(other, other + ".away");
                bll.DataEnter(11, 8, 1, out data, out pic);
                Assert.Equal("入库成功", data);
                Assert.NotEqual("导入成功", pic);
                int id = bll._task.bookId;
                // The cover row is written even though the move failed. The retry supplies the
                // file later.
                Assert.Equal("1", Rows("SELECT COUNT(*) FROM OB_BookCoverImage WHERE BookID = " + id));
                Assert.True(File.Exists(ErrFile));

                // another open entry's failed move: both are retried by the entry still open
                Assert.NotEqual("导入成功", second.ImageEnter(70, "8_2.jpg", 8, 2));
                // The pause before restoring the files makes sure retries happen after the first
                // instance is disposed. The loop then polls up to 100 times at 100 ms until both
                // staged files have been moved.
                bll.Dispose();
                Thread.Sleep(1500);
                File.Move(staged + ".away", staged);
                File.Move(other + ".away", other);
                string target = OnFtp("Cover", mDay, id + ".jpg");
                for (int i = 0; i < 100 && (File.Exists(staged) || File.Exists(other)); i++)
                    Thread.Sleep(100);
                Assert.Equal(cover, File.ReadAllBytes(target));
                Assert.True(File.Exists(OnFtp("Cover", mDay, "70.jpg")));
                Assert.False(File.Exists(staged) || File.Exists(other));
            }
        }

        [Fact]
        public void DeleteAndExportABooksCover()
        {
            // PicReLoad asks for the file in Windows Forms' file dialog, which is followed through the code:
            // under Mono the dialog hangs or deadlocks when it is answered from a test.
            BLL_ImportImage bll = new BLL_ImportImage();
            // A cover from 20200101 with CoverFlag 2, created directly on disk and in the table.
            string file = MakeImage(OnFtp("Cover", "20200101", "5.jpg"), 4);
            Sql("INSERT INTO OB_BookCoverImage (BookID, InputDate, FileName, CoverFlag) VALUES (5, '20200101', '5.jpg', 2)");
            // The export name turns each of : ? | / into an underscore, keeps the dot in the price
            // and appends .jpg.
            bll.PicExp(5, "978:7?0|书/39.8", Dir);
            Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(Dir, "978_7_0_书_39.8.jpg")));
            // Deleting removes the row and renames the file to .delete instead of removing it.
            // Exporting afterwards writes nothing.
            bll.PicDelete(5);
            Assert.Equal("", Rows("SELECT * FROM OB_BookCoverImage"));
            Assert.True(File.Exists(OnFtp("Cover", "20200101", "5.delete")));
            bll.PicExp(5, "x", Dir);
            Assert.False(File.Exists(Path.Combine(Dir, "x.jpg")));
        }

        [Fact]
        public void UploadAFolderOfCoversAsOneTask()
        {
            string dir = Path.Combine(Dir, "covers");
            MakeImage(Path.Combine(dir, "21.jpg"), 5);
            MakeImage(Path.Combine(dir, "22.png"), 6);
            BLL_LoadImageTask bll = new BLL_LoadImageTask();
            // The order is MappingInPicDir, BeginTask, one InsertTaskDetail per file, then
            // CommitTask. The file name without its extension is the BookID, and the uploaded file
            // keeps its extension.
            bll.MappingInPicDir();
            bll.BeginTask();
            foreach (string f in new[] { "21.jpg", "22.png" })
                bll.InsertTaskDetail(dir, f);
            bll.CommitTask(true);
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "22.png")), File.ReadAllBytes(OnFtp("Cover", mDay, "22.png")));
            Assert.True(File.Exists(OnFtp("Cover", mDay, "21.jpg")));
            // Task 1 records two pictures, and each cover row gets ServerID 1.
            Assert.Equal("1,2", Rows("SELECT TaskID, PicNum FROM OB_LoadImageTask"));
            Assert.Equal("21," + mDay + ",21.jpg,1;22," + mDay + ",22.png,1", Rows("SELECT BookID, InputDate, FileName, ServerID FROM OB_BookCoverImage ORDER BY BookID"));

            // a failed upload: the caller ends the task unsuccessfully and all of it is taken back
            MakeImage(Path.Combine(dir, "23.jpg"), 7);
            // Pointing the cover path at a missing folder makes the upload throw.
            BLL_GlbFunc.ExecuteNonQuery("UPDATE OB_BookImagePath SET PathValue = '" + Servers.Ftp + "/" + mRoot + "/none/x/' WHERE PathName = 'CoverToProcess'");
            bll = new BLL_LoadImageTask();
            bll.MappingInPicDir();
            bll.BeginTask();
            Assert.ThrowsAny<Exception>(() => bll.InsertTaskDetail(dir, "23.jpg"));
            bll.CommitTask(false);
            // After CommitTask(false) the counts are unchanged: one task, two details and two
            // cover rows.
            Assert.Equal("1,2,2", Rows("SELECT (SELECT COUNT(*) FROM OB_LoadImageTask), (SELECT COUNT(*) FROM OB_LoadImageTaskDetail), COUNT(*) FROM OB_BookCoverImage"));
        }

        [Fact]
        public void UploadCoversMatchedOrCreatedByIsbnAndPriceOrByBookId()
        {
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookInfo (BookID, ISBN, Price) VALUES (31, '9787111111111', 20)");
            string dir = Path.Combine(Dir, "isbn");
            foreach (string f in new[] { "a_9787111111111_20.png", "b_9787222222222_15.5.jpg", "c_31.jpg", "d_999.jpg" })
                MakeImage(Path.Combine(dir, f), f[0]);
            // File names are split on the separator into prefix, ISBN and price when the last
            // argument is 1, and into prefix and BookID when it is 2. The a_ file matches book 31
            // by ISBN and price, and the b_ pair matches no book, so one is created.
            BLL_LoadImage2CreateTask bll = new BLL_LoadImage2CreateTask { bll_imageAnalyse = new BLL_BookImageAnalyse() };
            bll.MappingInPicDir();
            bll.BeginTask();
            Assert.Equal(0, bll.InsertTaskDetail(dir, "a_9787111111111_20.png", "_", false, 1));
            Assert.Equal(BookImageKind.立封, bll.bookImageKind);
            Assert.Equal(0, bll.InsertTaskDetail(dir, "b_9787222222222_15.5.jpg", "_", false, 1));
            // Book 31 already has the cover from the a_ file, so this gives 2, and the same file
            // gives 0 once the fourth argument is true. d_999 names no book and gives 1.
            Assert.Equal(2, bll.InsertTaskDetail(dir, "c_31.jpg", "_", false, 2));
            Assert.Equal(1, bll.InsertTaskDetail(dir, "d_999.jpg", "_", false, 2));
            // The analyser on the test HTTP server sets bookImageKind. With it set to null the
            // upload still succeeds.
            bll.bll_imageAnalyse = null;
            Assert.Equal(0, bll.InsertTaskDetail(dir, "c_31.jpg", "_", true, 2));
            bll.CommitTask(true);

            // Book 31's row now names the overwriting .jpg, while the earlier .png stays on disk.
            // PicNum 3 counts the a_, b_ and overwriting c_ uploads.
            int created = Convert.ToInt32(Rows("SELECT BookID FROM OB_BookInfo WHERE ISBN = '9787222222222' AND Price = 15.5"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "c_31.jpg")), File.ReadAllBytes(OnFtp("Cover", mDay, "31.jpg")));
            Assert.True(File.Exists(OnFtp("Cover", mDay, "31.png")) && File.Exists(OnFtp("Cover", mDay, created + ".jpg")));
            Assert.Equal("31,31.jpg,1;" + created + "," + created + ".jpg,1", Rows("SELECT BookID, FileName, ImageKind FROM OB_BookCoverImage ORDER BY BookID"));
            Assert.Equal("3", Rows("SELECT PicNum FROM OB_LoadImageTask"));
            // An empty task committed with false still leaves a row, with PicNum 0.
            bll.BeginTask();
            bll.CommitTask(false);
            Assert.Equal("3;0", Rows("SELECT PicNum FROM OB_LoadImageTask ORDER BY TaskID"));
        }

        [Fact]
        public void ImportGalleryImagesIllustrationsAndCopyrightPagesWithTheirTasks()
        {
            string dir = Path.Combine(Dir, "gallery");
            foreach (string f in new[] { "a_41_1.jpg", "a_41_2.png", "b_42_1.jpg", "cover.jpg", "c_43_1.txt" })
                MakeImage(Path.Combine(dir, f), f.Length);
            // SearchFiles takes the BookID from between the underscores. cover.jpg has none and is
            // skipped, and the .txt file is skipped too.
            DataTable files = new BLL_ImportBookImages().SearchFiles(dir);
            Assert.Equal("41,a_41_1.jpg;41,a_41_2.png;42,b_42_1.jpg", string.Join(";", files.Rows.Cast<DataRow>().OrderBy(r => r["FileName"]).Select(r => r["BookID"] + "," + r["FileName"])));

            BLL_ImportBookImages bll = new BLL_ImportBookImages();
            string err;
            // Book 41's two files go in as multi-images and book 42's as an illustration. The
            // error text serves as the assertion message.
            foreach (DataRow r in files.Rows)
                Assert.True(bll.ImportImage((int)r["BookID"], (string)r["FullFileName"], (int)r["BookID"] == 41 ? BookImageType.MultImage : BookImageType.Illustration, false, out err), err);
            Assert.True(bll.ImportImage(44, Path.Combine(dir, "cover.jpg"), BookImageType.Copyright, false, out err), err);
            bll.CreateTask(3, 2, 5);
            Assert.Equal("41,1;41,1;42,2", Rows("SELECT BookID, ImageType FROM OB_BookImage ORDER BY BookID"));
            Assert.True(File.Exists(OnFtp("Copyright", mDay, "44.jpg")));
            Assert.Equal("1,3,5,3;2,3,5,3", Rows("SELECT TaskID, SupID, StatusID, ImageType FROM OB_BookImageTask"));
            Assert.Equal("1,41;1,42;2,44", Rows("SELECT TaskID, BookID FROM OB_BookImageTaskDetail ORDER BY TaskID, BookID"));

            // a copyright page already there, unless overridden; a failed upload; an empty task list
            bll = new BLL_ImportBookImages();
            Assert.False(bll.ImportImage(44, Path.Combine(dir, "cover.jpg"), BookImageType.Copyright, false, out err));
            Assert.Equal("版权页图已存在！", err);
            Assert.True(bll.ImportImage(44, Path.Combine(dir, "a_41_1.jpg"), BookImageType.Copyright, true, out err), err);
            Assert.True(File.Exists(OnFtp("Copyright", mDay, "44.delete")));
            BLL_GlbFunc.ExecuteNonQuery("UPDATE OB_BookImagePath SET PathValue = '" + Servers.Ftp + "/" + mRoot + "/none/x/' WHERE PathName = 'ImageToProcess'");
            // With the image path broken, a failed upload and a missing source file each give
            // their own error. CreateTask then adds no task, leaving the count at 2.
            BLL_ImportBookImages broken = new BLL_ImportBookImages();
            Assert.False(broken.ImportImage(45, Path.Combine(dir, "b_42_1.jpg"), BookImageType.MultImage, false, out err));
            Assert.StartsWith("文件上传时异常：", err);
            Assert.False(broken.ImportImage(45, Path.Combine(dir, "none.jpg"), BookImageType.MultImage, false, out err));
            Assert.Equal("文件不存在！", err);
            broken.CreateTask(3, 2, 5);
            Assert.Equal("2", Rows("SELECT COUNT(*) FROM OB_BookImageTask"));
        }
    }
}
