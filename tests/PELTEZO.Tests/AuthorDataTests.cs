/*
 * Tests the author-data business classes against the test database and the test FTP and HTTP
 * servers that the TestDb base provides through Sql, Dir and Servers. The tests cover several
 * areas: formatting historic credits; splitting book credits into original authors and author
 * records; standardising names; importing author profiles from CSV with header checks; uploading,
 * listing and deleting portraits; author ID checks and sub-marks; same-name analysis; and
 * sale-range reports with their extraction. Most assertions compare one string built by Rows, so a
 * whole query result is checked at once. Portrait tests must call Portraits first: it writes the
 * image path rows and the two authors, then reloads the system config.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using OBModel;
using PELTEZO._02DataStandard.AuthorDataHandle;
using PELTEZO._02DataStandard.AuthorDataHandle.SameAuthorName;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>
    /// Each test starts from the database and folders that TestDb sets up.
    /// </summary>
    public class AuthorDataTests : TestDb
    {
        /// <summary>
        /// The 23 column titles of the author sheet, in order. Tests remove a title, add one or
        /// change one to reach each header check of the import.
        /// </summary>
        private const string Header = "作者ID,作者名称,外文名,别名,国籍,出生地,民族,出生日期,逝世日期,职业,毕业院校,主要成就,代表作品,职务,作者简介,星座,信仰,血型,性别,作品风格,人物评价,链接,人物选择";
        /// <summary>
        /// Eight hex characters, new for each test instance, naming this test's folder under the
        /// FTP root so that portrait files of different tests never meet.
        /// </summary>
        private readonly string mRoot = "au" + Guid.NewGuid().ToString("N").Substring(0, 8);

        /// <summary>
        /// Cells are joined by '|' and rows by ';', so two rows give a string like "1|张三;2|李四".
        /// NULL cells become empty text, and an empty result gives "". Row order comes only from
        /// the query's ORDER BY.
        /// </summary>
        private static string Rows(string sql)
        {
            return string.Join(";", BLL_GlbFunc.TestGetTable(sql).Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray)));
        }

        /// <summary>
        /// Writes the lines into the test folder and returns the full path. Inside this class the
        /// method name hides System.IO.File, so file calls elsewhere here spell out the full name.
        /// </summary>
        private string File(string name, params string[] lines)
        {
            string file = Path.Combine(Dir, name);
            System.IO.File.WriteAllLines(file, lines);
            return file;
        }

        [Fact]
        public void FormatHistoryAuthorRecordsOldAndNewValuesAndReplacesThemOnARerun()
        {
            // Three books whose credits mix a country prefix, a "等译" suffix, dashes and a spaced
            // name. The expected table holds four rows for books 1 and 2, while book 3 gives none.
            Sql(@"INSERT INTO OB_BookInfo (BookID, Author, Translator, Illustrator) VALUES (1, '（美）John Smith', '张三等译', '-'),
                (2, '王 五', '--', 'E2K'), (3, '李四', NULL, NULL)");
            List<string> progress = new List<string>();
            BLL_OriginalAuthorInfo bll = new BLL_OriginalAuthorInfo();
            // The callback receives the book count and the current book, so there is one call per
            // book: 3/1, 3/2, 3/3.
            bll.FormatHistoryAuthor((cnt, cur, step) => progress.Add(cnt + "/" + cur));
            Assert.Equal("3/1,3/2,3/3", string.Join(",", progress));
            Assert.Equal("1|Author|（美）John Smith|John Smith|中文+英文;1|Illustrator|-||英文;1|Translator|张三等译|张三|中文;2|Author|王 五|王五|中文",
                Rows("SELECT * FROM OB_AuthorFormat ORDER BY BookID, FieldName"));

            // Once 王五 is stored without its space, the rerun leaves only book 1's three rows. Book
            // 2's earlier row is gone, so the table is replaced rather than added to.
            Sql("UPDATE OB_BookInfo SET Author = '王五' WHERE BookID = 2");
            new BLL_OriginalAuthorInfo().FormatHistoryAuthor((cnt, cur, step) => { });
            Assert.Equal("1;1;1", Rows("SELECT BookID FROM OB_AuthorFormat ORDER BY BookID"));
        }

        [Fact]
        public void SplitTheBooksAuthorsIntoPersonsAndBuildTheAuthorsFromThem()
        {
            // Book 1 has an empty name between two full-width commas. Book 2 lists "Smith,
            // Jr.,Brown", which must give Smith,Jr. and Brown, and the quoted “甲,乙” must stay one
            // name.
            Sql(@"INSERT INTO OB_BookInfo (BookID, Author, Author_E, CountryID, AuthorIntroduction, Translator, TranslatorIntroduction, Illustrator) VALUES
                (1, '张三，，李四', 'Zhang San', 5, '简介', '王五', '译者', NULL), (2, 'Smith, Jr.,Brown', 'E', 1, '', '张三', '长的译者简介', '“甲,乙”')");
            BLL_OriginalAuthorInfo bll = new BLL_OriginalAuthorInfo();
            // Both steps run twice, and the second run must give the same rows and progress as the
            // first, so neither step duplicates data.
            for (int run = 0; run < 2; run++)
            {
                bll.InitOriginalAuthor((cnt, cur, step) => { });
                List<string> progress = new List<string>();
                bll.InitAuthorInfo((cnt, cur, step) => progress.Add(cnt + "/" + cur));
                Assert.Equal("1/0,1/1", string.Join(",", progress));
            }
            // The expected rows show AuthorType 0 for Author, 1 for Translator and 2 for
            // Illustrator, with SortID counting from 1 within a book and type. Only author credits
            // take the book's CountryID; the others get 0.
            Assert.Equal("1|张三|Zhang San|5|0|1;1|李四||0|0|2;1|王五||0|1|1;2|Smith,Jr.|E|1|0|1;2|Brown|E|1|0|2;2|张三||0|1|1;2|“甲,乙”||0|2|1",
                Rows("SELECT BookID, AuthorName, Author_E, CountryID, AuthorType, SortID FROM OB_OriginalAuthor ORDER BY BookID, AuthorType, SortID"));
            // Seven credits give six authors, because 张三 is both book 1's author and book 2's
            // translator. The merged record has CountryID 0 and book 2's translator introduction.
            Assert.Equal("Brown|1|;Smith,Jr.|1|;“甲,乙”|0|;张三|0|长的译者简介;李四|0|简介;王五|0|译者",
                Rows("SELECT AuthorName, CountryID, AuthorIntroduction FROM OB_AuthorInfo ORDER BY AuthorName"));
            // All seven credits must join an author row by both ID and name.
            Assert.Equal("7", Rows("SELECT COUNT(*) FROM OB_OriginalAuthor o JOIN OB_AuthorInfo a ON a.AuthorID = o.AuthorID AND a.AuthorName = o.AuthorName"));
            Assert.Equal("2", Rows("SELECT COUNT(*) FROM OB_BookInfo_AuthorInfo"));
        }

        [Fact]
        public void StandardiseNamesForeignNamesAndIntroductionsOfChangedAuthorsOnly()
        {
            // Author 1 has full-width letters, an ideographic space, a double space, a trailing
            // space and an introduction with a blank line. The expected result is half-width,
            // single-spaced and trimmed text, with the introduction's lines joined by CRLF and the
            // blank line dropped. NULL values come back empty.
            Sql(@"INSERT INTO OB_AuthorInfo (AuthorID, AuthorName, Author_E, AuthorIntroduction) VALUES (1, 'Ｊｏｈｎ　Smith', 'J.  Ｓmith ', '  第一行 ' || char(10) || char(10) || ' 第二行'),
                (2, '李四', '', ''), (3, 'O''Brien  Pat', NULL, NULL)");
            List<string> progress = new List<string>();
            // The callback receives the current author, the total of 3 and a third count.
            new BLL_StandardAuthorInfo().StandardAuthorInfo((cur, max, upd) => progress.Add(cur + "/" + max + "/" + upd));
            Assert.Equal("1/3/0,2/3/1,3/3/1", string.Join(",", progress));
            Assert.Equal("1|John Smith|J. Smith|第一行\r\n第二行;2|李四||;3|O'Brien Pat||", Rows("SELECT AuthorID, AuthorName, Author_E, AuthorIntroduction FROM OB_AuthorInfo"));
        }

        /// <summary>
        /// Fills the lookup tables that the import maps names through: 中国 to 86, 白羊座 to 1 and 男 to
        /// 1. The expected rows show any other name mapping to 0.
        /// </summary>
        private BLL_StandardAuthorInfo Importer(string file)
        {
            BLL_StandardAuthorInfo bll = new BLL_StandardAuthorInfo();
            bll.MD.FilePath = file;
            bll.MD.Country = new DataTable();
            bll.MD.Country.Columns.Add("Short_Cn");
            bll.MD.Country.Columns.Add("CountryID", typeof(int));
            bll.MD.Country.Rows.Add("中国", 86);
            bll.MD.Constellation = new DataTable();
            bll.MD.Constellation.Columns.Add("Constellation");
            bll.MD.Constellation.Columns.Add("ConstellationID", typeof(int));
            bll.MD.Constellation.Rows.Add("白羊座", 1);
            bll.MD.GenderData = new DataTable();
            bll.MD.GenderData.Columns.Add("GenderName");
            bll.MD.GenderData.Columns.Add("Gender", typeof(int));
            bll.MD.GenderData.Rows.Add("男", 1);
            return bll;
        }

        [Fact]
        public void ImportProfilesMergedWithTheStoredAuthors()
        {
            Sql("INSERT INTO OB_AuthorInfo (AuthorID, AuthorName, CountryID, Works, AuthorIntroduction, Nation) VALUES (1, '张三', 0, '旧作', '短简介', '汉')");
            // The file opens with a title line above the header. Row 1 renames stored author 1 and
            // gives new works, a longer introduction and another nation. The expected row keeps
            // the name 张三 and the nation 汉 but takes the works and the introduction. Author 3's
            // eleven-character nation is cut to its first ten characters.
            string file = File("a.csv", "作者信息表", Header,
                "1,张三丰,Zhang,,中国,,回,,,作家,,,新作,,很长很长的新简介内容,白羊座,,,男,,,,",
                "2,李四,,,中国,北京,,1950,,,,,,,简介,白羊座,,,男,,,,",
                "3,王五,,,,,一二三四五六七八九十十一,,,,,,,,,,,,,,,,");
            BLL_StandardAuthorInfo bll = Importer(file);
            Assert.Empty(bll.ImportValidataNull());
            Assert.Equal("导入成功,共导入【3】条", bll.ImportAothorData());
            // a new author's country, constellation and gender are mapped and its text cut as a known one's
            Assert.Equal("1|张三|Zhang|86|汉|新作|很长很长的新简介内容|1|1;2|李四||86|||简介|1|1;3|王五||0|一二三四五六七八九十|||0|0",
                Rows("SELECT AuthorID, AuthorName, Author_E, CountryID, Nation, Works, AuthorIntroduction, ConstellationID, Gender FROM OB_AuthorInfo ORDER BY AuthorID"));
            Assert.Equal("北京|1950|简介", Rows("SELECT BirthPlace, BirthDate, AuthorIntroduction FROM OB_AuthorInfo WHERE AuthorID = 2"));
        }

        [Fact]
        public void ImportReportsRowsWithoutAnIdAndHeadersThatDoNotFit()
        {
            // Twenty-one commas, so "1,甲" plus this gives 23 fields, one per header column.
            string row = ",,,,,,,,,,,,,,,,,,,,,";
            BLL_StandardAuthorInfo bll = Importer(File("n.csv", Header, "1,甲" + row, "," + row + "乙", "3,丙" + row, ",丁" + row));
            Assert.Equal(new[] { 3, 5 }, bll.ImportValidataNull());
            Exception ex = Assert.Throws<Exception>(() => bll.ImportAothorData());
            Assert.StartsWith("导入失败,详细信息：", ex.Message);

            // The header lacks 血型, and the data row is one field shorter to match.
            bll = Importer(File("m.csv", Header.Replace(",血型", ""), "1,甲" + row.Substring(1)));
            Assert.Equal("缺少字段：血型，请检查!", bll.ImportAothorData());
            // One column too many gives this message, trailing comma included.
            bll = Importer(File("x.csv", Header + ",备注", "1,甲" + row + ","));
            Assert.Equal("请删除表格中多余的列,", bll.ImportAothorData());
            // A single header title is enough to be recognised even with spaces around it, while
            // unrelated titles are not.
            Assert.True(bll.CheckHaveFieldNameRow(new List<string> { " 外文名 " }));
            Assert.False(bll.CheckHaveFieldNameRow(new List<string> { "书名", "定价" }));
            string missing;
            // "作者 ID" with an inner space still counts as the ID column, and nothing is reported
            // missing.
            Assert.True(bll.CheckHaveFieldNameRowMsg(Header.Replace("作者ID", "作者 ID").Split(',').ToList(), out missing));
            Assert.Equal("", missing);
            bll = Importer(File("s.csv", Header.Replace("作者ID", "作者 ID"), "4,丁" + row));
            Assert.Empty(bll.ImportValidataNull());
            Assert.Equal("导入成功,共导入【1】条", bll.ImportAothorData());
        }

        /// <summary>Authors 12345 and 7; the portrait folders on the tests' FTP server and the HTTP stand-in.</summary>
        private void Portraits(string toProcess)
        {
            // Only the "toprocess" folder is made. Passing "none/x" therefore gives an FTP address
            // whose folder does not exist, which makes transfers fail.
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, mRoot, "toprocess"));
            // Removes path rows left by an earlier call, so that the insert of the two names
            // cannot collide with them.
            Sql("DELETE FROM OB_BookImagePath WHERE PathName LIKE 'AuthorImage%'");
            Sql(string.Format("INSERT INTO OB_BookImagePath VALUES ('AuthorImageToProcess', '{0}/{1}/{2}/'), ('AuthorImageNormal', '{3}/{1}/normal/')",
                Servers.Ftp, mRoot, toProcess, Servers.Http.Url));
            // INSERT OR IGNORE lets a second call in the same test pass even though both authors
            // already exist.
            Sql("INSERT OR IGNORE INTO OB_AuthorInfo (AuthorID, AuthorName) VALUES (12345, '张三'), (7, '李四')");
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
        }

        /// <summary>
        /// The local disk path of an item in this test's toprocess folder on the FTP server.
        /// </summary>
        private string Ftp(string path)
        {
            return Path.Combine(Servers.FtpRoot, mRoot, "toprocess", path);
        }

        [Fact]
        public void UploadListAndDeletePortraitsOverFtp()
        {
            Portraits("toprocess");
            System.IO.File.WriteAllText(Path.Combine(Dir, "p.png"), "png");
            BLL_AuthorImage bll = new BLL_AuthorImage();
            // Author 12345 goes to folder 10001_20000 and author 7 to 1_10000, so each folder
            // spans 10000 author IDs. The file is stored under its ImageID with the source
            // extension.
            Assert.True(bll.UploadImage(12345, Path.Combine(Dir, "p.png")));
            int id = bll.MD.ImageID;
            Assert.Equal("png", System.IO.File.ReadAllText(Ftp("10001_20000/" + id + ".png")));
            string name;
            // The show address lies under the normal folder on the HTTP server and ends in .jpg,
            // whatever the uploaded extension.
            Assert.Equal(new[] { Servers.Http.Url + "/" + mRoot + "/normal/10001_20000/" + id + ".jpg" }, bll.GetAuthorImages(12345, out name));
            Assert.Equal("张三", name);
            Assert.False(bll.UploadImage(99, Path.Combine(Dir, "p.png")));

            Assert.True(bll.UploadImage(7, Path.Combine(Dir, "p.png")) && bll.UploadImage(7, Path.Combine(Dir, "p.png")));
            Assert.Equal(2, bll.GetAuthorImages(7).Count);
            bll.DeleteImage(id);
            // Deleting writes a .delete marker next to the image, and its content is the image's
            // FTP address.
            Assert.Equal(Servers.Ftp + "/" + mRoot + "/toprocess/10001_20000/" + id + ".delete", System.IO.File.ReadAllText(Ftp("10001_20000/" + id + ".delete")));
            bll.DeleteImageAll(7);
            Assert.True(System.IO.File.Exists(Ftp("1_10000/" + (id + 1) + ".delete")) && System.IO.File.Exists(Ftp("1_10000/" + (id + 2) + ".delete")));
            Assert.Equal("0", Rows("SELECT COUNT(*) FROM OB_AuthorImage"));
            bll.UploadImage(7, Path.Combine(Dir, "p.png"));
            // Three images were made and all were deleted, yet the next ID is id + 3, so deleted
            // IDs are not reused.
            Assert.Equal(id + 3, bll.MD.ImageID);
        }

        [Fact]
        public void ImportPortraitsFromAFolderReportsEachFileThatFailed()
        {
            Portraits("toprocess");
            string dir = Path.Combine(Dir, "imgs");
            Directory.CreateDirectory(dir);
            // There are five files. note.txt is not counted, so 4 images are scanned: 99.bmp names
            // an author that does not exist, and abc.jpg has no numeric ID.
            foreach (string f in new[] { "12345.jpg", "7_2.png", "99.bmp", "abc.jpg", "note.txt" })
                System.IO.File.WriteAllText(Path.Combine(dir, f), f);
            Assert.True(new BLL_AuthorImage().UploadImage(7, Path.Combine(dir, "note.txt")));
            string msg;
            string details = new BLL_StandardAuthorInfo().ImportAuthorImage(dir, out msg);
            Assert.Equal("所选文件夹路径：" + dir + "\r\n共扫描到 4 个图片,上传成功 2 个图片 上传失败2个图片.\r\n\t详细信息：\r\n\t", msg);
            Assert.Contains("99.bmp: 数据库中作者ID不存在.", details);
            Assert.Contains("abc.jpg: 作者图片命名有误,请查看图片命名作者ID是否正确", details);
            // After the import the table holds one row per author, and 12345's row is the newest.
            Assert.Equal("12345|10001_20000;7|1_10000", Rows("SELECT AuthorID, Folder FROM OB_AuthorImage ORDER BY ImageID DESC"));
            Assert.Single(Directory.GetFiles(Ftp("10001_20000")));

            // the transfer fails: the upload is reported and its row taken back
            Sql("DELETE FROM OB_AuthorImage WHERE AuthorID = 12345");
            // Points the FTP address at the folder that was never created, so the transfer fails.
            Portraits("none/x");
            details = new BLL_StandardAuthorInfo().ImportAuthorImage(dir, out msg);
            Assert.Contains("上传成功 1 个图片 上传失败3个图片", msg);
            Assert.Contains("12345.jpg: 上传失败.", details);
            Assert.Equal("7", Rows("SELECT AuthorID FROM OB_AuthorImage"));
        }

        [Fact]
        public void AuthorIdChecksAndSubMarks()
        {
            // Author 5 has TrueID NULL, 6 has 0, and 7 points to 6.
            Sql("INSERT INTO OB_AuthorInfo (AuthorID, AuthorName, TrueID) VALUES (5, '甲', NULL), (6, '乙', 0), (7, '丙', 6)");
            Sql("INSERT INTO Sys_MarkInfo (MarkID, MarkName, SupMarkID, Levels, IsPrize) VALUES (1, '生平', 0, 1, 0), (3, '获奖', 1, 2, 1), (2, '求学', 1, 2, 0)");
            BLL_StandardAuthorInfo bll = new BLL_StandardAuthorInfo();
            // Author 5 may take 6 as its true ID, but not itself, and not 7, whose own TrueID
            // leads on to 6.
            Assert.True(bll.IsLogicalAuthorTrueID("5", "6"));
            Assert.False(bll.IsLogicalAuthorTrueID("5", "5"));
            Assert.False(bll.IsLogicalAuthorTrueID("5", "7"));
            // The test expects -1 to pass the check as well as an existing ID.
            Assert.True(bll.ExistsAuthorID(6) && bll.ExistsAuthorID(-1));
            Assert.False(bll.ExistsAuthorID(99));
            // Sub-marks of mark 1 come back ordered by MarkID. Mark 3 has none.
            Assert.Equal("2|求学;3|获奖", string.Join(";", bll.GetSubMarkInfo(1).Rows.Cast<DataRow>().Select(r => r["MarkID"] + "|" + r["MarkName"])));
            Assert.Empty(bll.GetSubMarkInfo(3).Rows.Cast<DataRow>());
        }

        /// <summary>
        /// The arguments are pairs of BookID and AuthorID, so Books(10, 1, 11, 1) gives two rows.
        /// Each row gets price 20 and title "书" plus the book ID.
        /// </summary>
        private static DataTable Books(params int[] bookAuthor)
        {
            DataTable dt = new DataTable();
            foreach (string c in "AuthorIntroduction,AuthorOtherInfo,BookEditor,ChiefEditor,ISBN,Kind,KindName,OriAuthor,PublishName,RoleName,SeriesTitle,Title,Writer".Split(','))
                dt.Columns.Add(c);
            dt.Columns.Add("AuthorID", typeof(int));
            dt.Columns.Add("BookID", typeof(int));
            dt.Columns.Add("Price", typeof(double));
            for (int i = 0; i < bookAuthor.Length; i += 2)
            {
                DataRow row = dt.NewRow();
                row["BookID"] = bookAuthor[i];
                row["AuthorID"] = bookAuthor[i + 1];
                row["Price"] = 20.0;
                row["Title"] = "书" + bookAuthor[i];
                dt.Rows.Add(row);
            }
            return dt;
        }

        [Fact]
        public void AnalyseGroupsTheBooksByPersonThroughTheService()
        {
            CommonLib.GlbFuncIntf.WriteCfgByString("SameAuthorAnalyseUrl", Servers.Http.Url + "/author/analyse");
            BLL_SameAuthorAnalyse bll = new BLL_SameAuthorAnalyse();
            string err;
            // The fourth pair repeats the first. The HTTP server's /author/analyse route codes
            // each author ID as "P" plus the ID, so the result groups P1: 10_1,11_1 and P2: 12_2,
            // with keys of the form bookId_authorId.
            Assert.True(bll.Analyse("张三", Books(10, 1, 11, 1, 12, 2, 10, 1), out err), err);
            Assert.Equal("P1:10_1,11_1;P2:12_2", string.Join(";", bll.AnalyseResult.Select(p => p.Key + ":" + string.Join(",", p.Value.Select(b => b.key)))));
            Assert.Empty(bll.Missing.Concat(bll.Conflicting));
        }

        [Fact]
        public void AnalyseReportsFailuresMissingAndConflictingBooks()
        {
            // the service's replies, served as files by the HTTP stand-in
            BLL_SameAuthorAnalyse bll = new BLL_SameAuthorAnalyse();
            string err;
            // A reply with code 0 gives "error:" plus its message, and a body that is not JSON
            // gives "error:" plus the body.
            Assert.False(Reply(bll, "{\"code\":0,\"message\":\"busy\"}", out err));
            Assert.Equal("error:busy", err);
            Assert.False(Reply(bll, "oops", out err));
            Assert.Equal("error:oops", err);
            // No code is returned for 11_1, so it is missing. 10_1 gets both A and B, so it
            // conflicts and stays under A. 99_1 was never sent but still forms group C.
            Assert.False(Reply(bll, @"{""code"":1,""data"":[{""distinctCode"":""A"",""bookId"":10,""authorId"":1},{""distinctCode"":""B"",""bookId"":10,""authorId"":1},
                {""distinctCode"":""A"",""bookId"":12,""authorId"":2},{""distinctCode"":""C"",""bookId"":99,""authorId"":1}]}", out err));
            Assert.Equal("分析结果缺失数[1];分析结果冲突数[1];", err);
            Assert.Equal(new[] { "11_1" }, bll.Missing);
            Assert.Equal(new[] { "10_1" }, bll.Conflicting);
            Assert.Equal("A:10_1,12_2;C:99_1", string.Join(";", bll.AnalyseResult.Select(p => p.Key + ":" + string.Join(",", p.Value.Select(b => b.key)))));
        }

        /// <summary>
        /// Writes the reply into the FTP root and points the config URL at it. The HTTP server
        /// answers a path without a route with the file of that name.
        /// </summary>
        private static bool Reply(BLL_SameAuthorAnalyse bll, string body, out string err)
        {
            string name = Guid.NewGuid().ToString("N") + ".json";
            System.IO.File.WriteAllText(Path.Combine(Servers.FtpRoot, name), body);
            CommonLib.GlbFuncIntf.WriteCfgByString("SameAuthorAnalyseUrl", Servers.Http.Url + "/" + name);
            return bll.Analyse("张三", Books(10, 1, 11, 1, 12, 2), out err);
        }

        [Fact]
        public void SaleRangeFiltersSalesOfAPeriodAndExtractionRuns()
        {
            BLL_SameAuthorNameFlat bll = new BLL_SameAuthorNameFlat();
            // A range written "-10" or "51-" has an open end. Each key labels the range as a
            // column, and each value is the HAVING clause for that range.
            Dictionary<string, string> ranges = bll.SaleNumAndSaleNumListSqlList("-10,11-50,51-");
            Assert.Equal("'-10' AS [动销册数范围]= HAVING SUM(bi.SaleNum)<=10|'11-50' AS [动销册数范围]= HAVING SUM(bi.SaleNum)>=11 AND  SUM(bi.SaleNum)<=50|"
                + "'51-' AS [动销册数范围]= HAVING SUM(bi.SaleNum)>=51", string.Join("|", ranges.Select(p => p.Key + "=" + p.Value)));
            // Passing true switches the clause to SaleNumList.
            Assert.Equal(" HAVING SUM(bi.SaleNumList)>=100.5 AND SUM(bi.SaleNumList)<=0", bll.SaleNumAndSaleNumListSqlList("100.5-2e3", true).Values.Single());

            Sql("INSERT INTO OB_AuthorInfo (AuthorID, AuthorName) VALUES (1, '张三'), (2, '张三'), (3, '李四')");
            Sql("INSERT INTO OB_OriginalAuthor (BookID, AuthorName, AuthorType, AuthorID) VALUES (10, '张三', 0, 1), (11, '张三', 0, 1), (12, '张三', 0, 2), (13, '李四', 1, 3)");
            Sql(@"INSERT INTO OB_SaleData (BookID, SaleDate, SaleNum, SaleNumList) VALUES (10, 20200105, 5, 50), (10, 20200112, 40, 400), (11, 20200105, 3, 30),
                (12, 20200112, 60, 600), (13, 20200301, 9, 90)");
            // For a single date, only that day's sales count. Author 1 has books 10 and 11 on
            // 20200105, giving 2 books, 5 + 3 = 8 and 50 + 30 = 80.
            bll.MD.saleDate = "20200105";
            Assert.Equal("1|张三|2|8|80", string.Join(";", bll.ReadySaleData().Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray))));
            // January covers both dates. Author 2 has 60 and 600 from one book, and author 1 has 5
            // + 40 + 3 = 48 and 480 from two books. 李四's March sale falls outside.
            bll.MD.saleDate = "20200101-20200131";
            DataTable report = bll.ReadySaleData();
            Assert.Equal("2|张三|1|60|600;1|张三|2|48|480", string.Join(";", report.Rows.Cast<DataRow>().Select(r => string.Join("|", r.ItemArray))));
            // The report is kept in temp.SameAuthorBookSale. The last range, 51 and up, keeps
            // author 2 (60) but not author 1 (48).
            Assert.Equal("2", Rows("SELECT AuthorID FROM (SELECT bi.AuthorID, " + ranges.Keys.Last() + " FROM temp.SameAuthorBookSale bi GROUP BY bi.AuthorID" + ranges.Values.Last() + ")"));

            // Sets the user whose name must appear as the extraction's Creator.
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "tester", "", ""));
            List<string> progress = new List<string>();
            // Two authors give a single progress call, 2/2, along with one detail row for each
            // author.
            bll.DoExtract(report, (total, cur) => progress.Add(total + "/" + cur));
            Assert.Equal(new[] { "2/2" }, progress);
            Assert.Equal(bll.MD.extractId + "|tester|2", Rows("SELECT ExtractID, Creator, ExtractAuthorCount FROM SameAuthorExtract"));
            Assert.Equal(bll.MD.extractId + "|1;" + bll.MD.extractId + "|2", Rows("SELECT * FROM SameAuthorExtractDetail ORDER BY AuthorID"));
        }
    }
}
