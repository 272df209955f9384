/*
 * Exercises BLL_BookImage and BLL_BookImageAnalyse against the test database and the tests' FTP
 * and HTTP servers. Each test instance first builds its own root folder and writes path rows into
 * OB_BookImagePath pointing at it. It then uploads, lists, deletes, exports or classifies the
 * images of book 5. Uploaded files are expected under root/kind/yyyyMMdd/name, and the HTTP
 * addresses mirror that layout. Every BLL is created only after the constructor has written the
 * rows and reloaded the configuration.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using PELTEZO.Common.BookImage;
using Xunit;

namespace PELTEZO.Tests
{
    public class BookImageTests : TestDb
    {
        /// <summary>
        /// Eight hex characters of a fresh GUID. xUnit builds a new instance for each test, so
        /// every test gets its own FTP folders and its own path rows.
        /// </summary>
        private readonly string mRoot = "img" + Guid.NewGuid().ToString("N").Substring(0, 8);
        /// <summary>
        /// Taken once at construction. The assertions expect this value as the date folder under
        /// each kind, and as the InputDate and Folder values in the rows.
        /// </summary>
        private readonly string mDay = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>The seven folders on the tests' FTP server and their show addresses on the HTTP stand-in.</summary>
        public BookImageTests()
        {
            // Each kind gets a real directory plus two rows. For kind image these are
            // ImageToProcess = ftp/root/image/ and ImageToShow = http/root/image/. Only the first
            // letter of the row name is capitalised.
            foreach (string kind in new[] { "cover", "image", "copyright" })
            {
                Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, mRoot, kind));
                // Format slots: {0} is the capitalised kind, {1} the FTP address, {2} the kind
                // folder, {3} the test root and {4} the HTTP address. Both paths therefore share
                // the same relative folder.
                BLL_GlbFunc.ExecuteNonQuery(string.Format(@"INSERT INTO OB_BookImagePath VALUES ('{0}ToProcess', '{1}/{3}/{2}/'), ('{0}ToShow', '{4}/{3}/{2}/')",
                    kind == "cover" ? "Cover" : kind == "image" ? "Image" : "Copyright", Servers.Ftp, kind, mRoot, Servers.Http.Url));
            }
            // The wait folder is registered but not created here. No test in this class checks it.
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO OB_BookImagePath VALUES ('WaitToEnterCover', '" + Servers.Ftp + "/" + mRoot + "/wait/')");
            // The default analyse address sits on the HTTP server. The classification test later
            // points it at a file of its own.
            CommonLib.GlbFuncIntf.WriteCfgByString("BookImageAnalyseUrl", Servers.Http.Url + "/bookimage-analyse");
            // Runs after the rows and the config value are written, so whatever it loads already
            // sees them.
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
        }

        /// <summary>A small bitmap file (over the 1 KB the upload asks for unless tiny).</summary>
        private string MakeImage(string name, int seed, bool tiny = false)
        {
            // Files go into the test directory, where the byte comparisons later read them back.
            string file = Path.Combine(Dir, name);
            // A 40×30 bitmap saved as 32-bit BMP holds 4800 bytes of pixels, which is over the 1
            // KB bound. An 8×8 one holds only 256 bytes plus a header.
            using (Bitmap bmp = new Bitmap(tiny ? 8 : 40, tiny ? 8 : 30))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(Color.FromArgb(seed * 40 % 256, 90, 200));
                // The content is always BMP, whatever extension the name carries, so r.jpg and
                // t.png are bitmaps too.
                bmp.Save(file, ImageFormat.Bmp);
            }
            return file;
        }

        private string Ftp(string kind, string name)
        {
            // The expected upload location: the ToProcess folder of the kind, then today's date
            // folder, then the stored file name.
            return Path.Combine(Servers.FtpRoot, mRoot, kind, mDay, name);
        }

        /// <summary>Book 5 with cover (flag 2), two gallery images, one illustration and a copyright page; the image ids.</summary>
        private int[] UploadAll(BLL_BookImage bll)
        {
            string err;
            // Book 5's cover goes in with flag 2. The assertions show it stored as 5.jpg, named by
            // book id rather than by the source name.
            Assert.True(bll.UploadCover(5, MakeImage("c.bmp", 1), 2, out err), err);
            List<int> ids = new List<int>();
            // Upload order is gallery, gallery, illustration. Sources are i0, i1 and i2 with seeds
            // 2, 3 and 4.
            foreach (var t in new[] { BookImageType.MultImage, BookImageType.MultImage, BookImageType.Illustration })
            {
                Assert.True(bll.UploadBookImage(5, MakeImage("i" + ids.Count + ".bmp", ids.Count + 2), 1, t, out err), err);
                // After each upload, MD.ImageID holds the new row's id, so ids follows upload
                // order.
                ids.Add(bll.MD.ImageID);
            }
            Assert.True(bll.UploadCopyrightImage(5, MakeImage("r.jpg", 6), 0, out err), err);
            return ids.ToArray();
        }

        private DataTable Rows(string sql)
        {
            return BLL_GlbFunc.TestGetTable(sql);
        }

        [Fact]
        public void UploadCoverGalleryIllustrationAndCopyrightOverFtpWithTheirRows()
        {
            BLL_BookImage bll = new BLL_BookImage();
            int[] ids = UploadAll(bll);
            // The three rows must get consecutive positive ids, e.g. 1, 2, 3.
            Assert.True(ids[0] > 0 && ids[1] == ids[0] + 1 && ids[2] == ids[1] + 1);
            // Each file arrives byte for byte. The cover is renamed to 5.jpg even though its
            // source is a .bmp.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "c.bmp")), File.ReadAllBytes(Ftp("cover", "5.jpg")));
            // Gallery and illustration files are named by image id, not by book id.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "i2.bmp")), File.ReadAllBytes(Ftp("image", ids[2] + ".jpg")));
            Assert.True(File.Exists(Ftp("image", ids[0] + ".jpg")) && File.Exists(Ftp("copyright", "5.jpg")));
            DataRow cover = Rows("SELECT * FROM OB_BookCoverImage").Rows[0];
            Assert.Equal(mDay + "|5.jpg|2", cover["InputDate"] + "|" + cover["FileName"] + "|" + cover["CoverFlag"]);
            // ImageType is stored as 1 for MultImage and 2 for Illustration, in id order.
            Assert.Equal("1,1,2", string.Join(",", Rows("SELECT ImageType FROM OB_BookImage WHERE BookID = 5 ORDER BY ImageID").Rows.Cast<DataRow>().Select(r => r[0])));
            Assert.Equal(mDay + "|5.jpg", string.Join("|", Rows("SELECT Folder, ImageName FROM OB_BookCopyright WHERE BookID = 5").Rows[0].ItemArray));

            string err;
            Assert.False(bll.UploadCover(5, Path.Combine(Dir, "c.bmp"), 1, out err));
            Assert.Equal("封面已存在，不可以再添加！", err);
            Assert.False(bll.UploadCopyrightImage(5, Path.Combine(Dir, "c.bmp"), 1, out err));
            Assert.Equal("版权页图已存在，不可以再添加！", err);
        }

        [Fact]
        public void UploadRejectsOtherFilesAndTakesTheRowBackWhenTheTransferFails()
        {
            BLL_BookImage bll = new BLL_BookImage();
            string err;
            // 2000 bytes clears the size bound, so the refusal must come from the content not
            // being an image.
            File.WriteAllText(Path.Combine(Dir, "a.txt"), new string('x', 2000));
            Assert.False(bll.UploadCover(6, Path.Combine(Dir, "a.txt"), 1, out err));
            Assert.Equal("图片文件格式异常！", err);
            // The 8×8 bitmap gets the same format message as the text file.
            Assert.False(bll.UploadBookImage(6, MakeImage("t.png", 1, true), 1, BookImageType.MultImage, out err));
            Assert.Equal("图片文件格式异常！", err);

            // ImageToProcess now points at a folder path that was never created on the server, so
            // the transfer fails.
            BLL_GlbFunc.ExecuteNonQuery("UPDATE OB_BookImagePath SET PathValue = '" + Servers.Ftp + "/" + mRoot + "/none/x/' WHERE PathName = 'ImageToProcess'");
            bll = new BLL_BookImage();
            Assert.False(bll.UploadBookImage(6, MakeImage("g.bmp", 1), 1, BookImageType.MultImage, out err));
            Assert.StartsWith("文件上传时异常：", err);
            // After the failed transfer, neither image table holds a row, so the row written for
            // the upload does not stay.
            Assert.Equal(0, Rows("SELECT * FROM OB_BookImage").Rows.Count + Rows("SELECT * FROM OB_BookCoverImage").Rows.Count);
        }

        [Fact]
        public void ListTheImagesWithTheirShowAddresses()
        {
            BLL_BookImage bll = new BLL_BookImage();
            int[] ids = UploadAll(bll);
            // Show addresses are built from the HTTP address, the test root, the kind, the date
            // folder and the file name.
            string show = Servers.Http.Url + "/" + mRoot;
            Dictionary<string, BookImageInfo> all = bll.QryBookImages(5, true, true, true, true);
            Assert.Equal(new[] { show + "/cover/" + mDay + "/5.jpg", show + "/image/" + mDay + "/" + ids[0] + ".jpg", show + "/image/" + mDay + "/" + ids[1] + ".jpg",
                show + "/image/" + mDay + "/" + ids[2] + ".jpg", show + "/copyright/" + mDay + "/5.jpg" }, all.Keys);
            Assert.Equal("Cover 5 2 清晰|MultImage " + ids[0] + " 1 |MultImage " + ids[1] + " 1 |Illustration " + ids[2] + " 1 |Copyright 5 0 ",
                string.Join("|", all.Values.Select(v => v.ImageType + " " + v.ImageID + " " + v.ImageFlag + " " + v.ImageText)));
            // With only the third flag set, the single illustration alone is returned.
            Assert.Equal(new[] { show + "/image/" + mDay + "/" + ids[2] + ".jpg" }, bll.QryBookImages(5, false, false, true, false).Keys);
            Assert.Equal(show + "/cover/" + mDay + "/5.jpg", bll.GetBookCoverUrl(5));
            Assert.Equal(2, bll.GetBookCoverFlag(5));
            Assert.Equal(show + "/copyright/F/a.jpg", bll.GetImageUrl(BookImageType.Copyright, "F", "a.jpg"));
            // A book without a cover yields an empty address and flag 0 rather than an error.
            Assert.Equal("", bll.GetBookCoverUrl(7));
            Assert.Equal(0, bll.GetBookCoverFlag(7));
        }

        [Fact]
        public void DeleteRowsAndSendDeleteCommandsForTheFiles()
        {
            BLL_BookImage bll = new BLL_BookImage();
            int[] ids = UploadAll(bll);
            Assert.True(bll.DeleteCover(5));
            // Deleting a cover writes id.delete next to the image. Its content is the full FTP
            // address of that .delete file itself.
            Assert.Equal(Servers.Ftp + "/" + mRoot + "/cover/" + mDay + "/5.delete", File.ReadAllText(Ftp("cover", "5.delete")));
            Assert.True(bll.DeleteBookImageByImageID(ids[0]));
            // Deleting by image id marks only that image; the other gallery image gets no .delete
            // file.
            Assert.True(File.Exists(Ftp("image", ids[0] + ".delete")) && !File.Exists(Ftp("image", ids[1] + ".delete")));
            Assert.Equal(2, Rows("SELECT * FROM OB_BookImage").Rows.Count);
            Assert.True(bll.DeleteBookMultImageByBookID(5));
            // Deleting gallery images by book leaves the illustration, so ids[2] is the only row
            // left.
            Assert.Equal(ids[2], Convert.ToInt32(Rows("SELECT ImageID FROM OB_BookImage").Rows[0][0]));
            Assert.True(File.Exists(Ftp("image", ids[1] + ".delete")));
            Assert.True(bll.DeleteIllustrationByBookID(5));
            Assert.True(bll.DeleteCopyrightImage(5));
            Assert.True(File.Exists(Ftp("image", ids[2] + ".delete")) && File.Exists(Ftp("copyright", "5.delete")));
            Assert.Empty(bll.QryBookImages(5, true, true, true, true));
            // Deleting a cover that is already gone still returns true.
            Assert.True(bll.DeleteCover(5));
            string err;
            bll.UploadBookImage(5, MakeImage("n.bmp", 7), 1, BookImageType.MultImage, out err);
            // Ids are not reused after deletion: with ids 1, 2, 3 all removed, the next upload
            // still gets 4.
            Assert.Equal(ids[2] + 1, bll.MD.ImageID);
        }

        [Fact]
        public void ExportDownloadsFromTheShowAddresses()
        {
            BLL_BookImage bll = new BLL_BookImage();
            UploadAll(bll);
            string tgt = Path.Combine(Dir, "out");
            Directory.CreateDirectory(tgt);
            bll.ExportBookImage(5, tgt, true, true, true, true);
            // The names are sorted ordinally for the comparison, so this order says nothing about
            // export order.
            Assert.Equal(new[] { "5_内页插图_4.jpg", "5_多主图_2.jpg", "5_多主图_3.jpg", "5_封面_1.jpg", "5_版权页图_5.jpg" },
                Directory.GetFiles(tgt).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
            // The illustration is downloaded from its show address and matches its source byte for
            // byte.
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "i2.bmp")), File.ReadAllBytes(Path.Combine(tgt, "5_内页插图_4.jpg")));
            // The single-image overload with sequence 0 leaves the number out of the name.
            bll.ExportBookImage(5, tgt, bll.GetBookCoverUrl(5), BookImageType.Cover, 0);
            Assert.True(File.Exists(Path.Combine(tgt, "5_封面.jpg")));

            string cover = Path.Combine(tgt, "cover.jpg");
            // An existing file at the target is overwritten with the cover bytes.
            File.WriteAllText(cover, "old");
            bll.ExportBookCover(5, cover);
            Assert.Equal(File.ReadAllBytes(Path.Combine(Dir, "c.bmp")), File.ReadAllBytes(cover));
            // For a book with no cover, nothing is written.
            bll.ExportBookCover(7, Path.Combine(tgt, "none.jpg"));
            Assert.False(File.Exists(Path.Combine(tgt, "none.jpg")));
        }

        [Fact]
        public void ClassifyCoversAndGalleryImagesAndStoreTheKind()
        {
            int[] ids = UploadAll(new BLL_BookImage());
            BLL_BookImageAnalyse bll = new BLL_BookImageAnalyse();
            // With the default service, book 5's cover classifies as 立封. Book 7 has no cover and
            // gets 未知.
            Assert.Equal(BookImageKind.立封, bll.AnalyseCoverImageKind(5));
            Assert.Equal(BookImageKind.未知, bll.AnalyseCoverImageKind(7));
            Assert.Equal(new Dictionary<int, BookImageKind> { { ids[0], BookImageKind.版权 }, { ids[1], BookImageKind.版权 } }, bll.AnalyseMultImageKind(5));
            Assert.Equal(BookImageKind.立封, bll.AnalyseImageKind(Path.Combine(Dir, "c.bmp"), BookImageType.Cover));
            Assert.Equal(BookImageKind.版权, bll.AnalyseImageKind(Image.FromFile(Path.Combine(Dir, "c.bmp")), BookImageType.Illustration));

            // Kinds are stored as integers: 平封 is 2 and 封底 is 3.
            bll.UpdateCoverImageKind(5, BookImageKind.平封);
            bll.UpdateMultImageKind(ids[1], BookImageKind.封底);
            Assert.Equal(2, Convert.ToInt32(Rows("SELECT ImageKind FROM OB_BookCoverImage WHERE BookID = 5").Rows[0][0]));
            // Rows that were not updated keep an empty ImageKind, so only the second of the three
            // rows shows a value.
            Assert.Equal("|3|", string.Join("|", Rows("SELECT ImageKind FROM OB_BookImage ORDER BY ImageID").Rows.Cast<DataRow>().Select(r => r[0])));

            // a service that separates the gallery codes by comma and space
            File.WriteAllText(Path.Combine(Servers.FtpRoot, mRoot, "analyse"), "{\"code\":1,\"message\":\"\",\"data\":\"0, 1, 2, 3, 4\"}");
            // The analyse address now serves the file written above. It lies under the FTP root,
            // whose test-root folder the HTTP server shows.
            CommonLib.GlbFuncIntf.WriteCfgByString("BookImageAnalyseUrl", Servers.Http.Url + "/" + mRoot + "/analyse");
            // The codes 0 to 4 map in order to 版权, 封底, 立封, 其它 and 平封. One kind comes back per
            // input file, in input order.
            Assert.Equal(new[] { BookImageKind.版权, BookImageKind.封底, BookImageKind.立封, BookImageKind.其它, BookImageKind.平封 },
                bll.AnalyseImageKind(Enumerable.Repeat(Path.Combine(Dir, "c.bmp"), 5).ToList(), BookImageType.MultImage).ToArray());
        }

        [Fact]
        public void BatchSortsAFolderIntoKindFoldersTenImagesACall()
        {
            string dir = Path.Combine(Dir, "batch");
            Directory.CreateDirectory(dir);
            // Twelve images, with even numbers as .bmp and odd numbers as .JPG, check that the
            // uppercase extension is picked up too.
            for (int i = 0; i < 12; i++)
                File.Copy(MakeImage(i + ".bmp", i), Path.Combine(dir, i + (i % 2 == 0 ? ".bmp" : ".JPG")));
            // The text file is not an image and must be left where it is.
            File.WriteAllText(Path.Combine(dir, "note.txt"), "x");
            List<string> events = new List<string>();
            // The first callback gets the total and a running count. The second gets the file and
            // the kind's folder name.
            new BLL_BookImageAnalyse().BatchAnalyseBookImage(dir, BookImageType.Cover, (t, n) => events.Add(t + "/" + n), (f, k) => events.Add(k));
            // The events show batches of ten: progress 1 to 10, then ten kind results, then
            // progress 11 and 12, then two more results.
            Assert.Equal(string.Join(",", Enumerable.Range(1, 10).Select(n => "12/" + n).Concat(Enumerable.Repeat("立体图", 10))) + ",12/11,12/12,立体图,立体图",
                string.Join(",", events));
            // Every classified image is moved into a folder named after its kind.
            Assert.Equal(12, Directory.GetFiles(Path.Combine(dir, "立体图")).Length);
            Assert.Equal(new[] { Path.Combine(dir, "note.txt") }, Directory.GetFiles(dir));

            // the service out of reach: every image is 未知
            CommonLib.GlbFuncIntf.WriteCfgByString("BookImageAnalyseUrl", Servers.Http.Url + "/none");
            // A .png is taken up as well. With the service unreachable it lands in 未知, and null
            // callbacks are accepted.
            File.Copy(Path.Combine(dir, "立体图", "0.bmp"), Path.Combine(dir, "a.png"));
            new BLL_BookImageAnalyse().BatchAnalyseBookImage(dir, BookImageType.MultImage, null, null);
            Assert.True(File.Exists(Path.Combine(dir, "未知", "a.png")));
        }
    }
}
