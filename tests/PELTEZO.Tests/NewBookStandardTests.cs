/*
 * Tests the new-book standardisation workflow on the test database. It covers automatic proposals
 * and writing them back, auditing book rows against the question list, and the rules of the
 * basic-audit and editing stages. It also covers exporting crawled images, the crawler
 * configuration tables, and loading a crawled spreadsheet through a column mapping. Each fact
 * seeds tables with Sql, drives one business class, and compares query results written as
 * comma-joined values, with rows separated by " | ". The spreadsheet facts start a background
 * transform and wait on its end event before reading the staged table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using OBModel;
using OBModel.Args;
using PELTEZO._05NewBookStandard.AutoBookCrawl;
using PELTEZO._05NewBookStandard.NewBookAudit;
using PELTEZO._05NewBookStandard.StandardOnline;
using PELTEZO.Standard;
using Xunit;

namespace PELTEZO.Tests
{
    public class NewBookStandardTests : TestDb
    {
        #region 1. automatic standardisation

        /// <summary>
        /// Book 1 is seeded with a title holding an edition and a series, an English title, a
        /// spaced editor name and dash-laden theme words, so that many rules fire on one record.
        /// Book 2 has a G kind and a binding ID. Book 3 is plain.
        /// </summary>
        [Fact]
        public void AutoStandardProposesFieldFixesAndAutoUpdateWritesThemBack()
        {
            // The UPDATE gives book 2 binding ID 13, which the run proposes to change to 1; book
            // 2's title, with its bracket and full stop, draws no proposal because of its G kind.
            Sql(@"INSERT INTO OB_BookInfo (BookID, ISBN, Price, Title, Kind, Title_E, Editor, KindSale, ThemeWord) VALUES
                (1, '9787020002207', 59.7, 'Tom''s 红楼梦（第2版）（中国古典文学丛书）', 'I', 'Dream 红楼', '张 三', 'I2', '长篇小说－中国 — 清代'),
                (2, '9787535732309', 45, '时间简史（精装）。', 'G1', NULL, NULL, NULL, NULL),
                (3, '9787536692930', 23, '三体', 'I', NULL, NULL, NULL, NULL);
                UPDATE OB_BookInfo SET BookBindingID = 13 WHERE BookID = 2");
            List<string> progress = new List<string>();
            // The callback receives (done, total); three books fit in a single page, so it fires
            // exactly once.
            new BLL_ExportToStandardOnline().DoAutoStandard((done, total) => progress.Add(done + "/" + total));
            Assert.Equal(new[] { "3/3" }, progress);
            // a G kind skips the title rules; a clean book proposes nothing
            Assert.Equal("1,书名,Tom's 红楼梦（第2版）（中国古典文学丛书）,Tom's 红楼梦（第2版） | 1,丛书名,,中国古典文学丛书 | 1,版次,,2版 | "
                + "1,书名(英文),Dream 红楼, | 1,责任编辑,张 三,张三 | 1,建议上架类别,I2, | 1,主题词,长篇小说－中国 — 清代,长篇小说-中国-清代 | 2,装帧ID,13,1",
                Rows("SELECT BookID, FieldName, OldValue, NewValue FROM Std_AutoStandardInfo ORDER BY ID"));

            // AutoUpdate applies one proposal per call, taking the book ID, the field label stored
            // in FieldName and the new value, so every stored proposal is replayed in turn.
            BLL_StdTaskProcess bll = new BLL_StdTaskProcess();
            foreach (DataRow r in BLL_GlbFunc.TestGetTable("SELECT * FROM Std_AutoStandardInfo").Rows)
                bll.AutoUpdate(Convert.ToInt32(r["BookID"]), r["FieldName"].ToString(), r["NewValue"].ToString());
            // Book 1's title loses its series, which moves to SeriesTitle with "2版" in
            // BookVersion; Title_E and KindSale end empty because their proposals carry an empty
            // NewValue. Book 2 keeps its title and only gains binding ID 1.
            Assert.Equal("1,Tom's 红楼梦（第2版）,中国古典文学丛书,2版,,,张三,,长篇小说-中国-清代 | 2,时间简史（精装）。,,,1,,,,",
                Rows("SELECT BookID, Title, SeriesTitle, BookVersion, BookBindingID, Title_E, Editor, KindSale, ThemeWord FROM OB_BookInfo WHERE BookID < 3"));
        }

        [Fact]
        public void AutoStandardReadsPagesOf10000ByBookIDAndANewRunTakesOnlyBooksWithoutProposals()
        {
            Sql(@"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 10001)
                INSERT INTO OB_BookInfo (BookID, ISBN, Price, Title, Kind) SELECT i, '978' || i, 10, '书' || i || '。', 'I' FROM n");
            List<string> progress = new List<string>();
            BLL_ExportToStandardOnline bll = new BLL_ExportToStandardOnline();
            bll.DoAutoStandard((done, total) => progress.Add(done + "/" + total));
            // Books are read in pages of 10000: the first report comes after 10000 of 10001, and
            // the second after the one remaining book.
            Assert.Equal(new[] { "10000/10001", "10001/10001" }, progress);
            // Equal COUNT and COUNT(DISTINCT) show that no book was proposed twice across the page
            // boundary, and that the last book was reached.
            Assert.Equal("10001,10001,书10001", Rows("SELECT COUNT(*), COUNT(DISTINCT BookID), MAX(CASE WHEN BookID = 10001 THEN NewValue END) FROM Std_AutoStandardInfo"));

            // A second run on the same object finds no book without proposals, so it reports "0/0"
            // once and adds nothing.
            progress.Clear();
            bll.DoAutoStandard((done, total) => progress.Add(done + "/" + total));
            Assert.Equal(new[] { "0/0" }, progress);
        }

        #endregion

        #region 2. audit against the question list

        /// <summary>
        /// These are the columns that CalcDataRowQuestion reads from a book row; the three parts
        /// join with trailing spaces, so Split yields no empty name.
        /// </summary>
        private static readonly string[] AuditColumns = ("Abstract Title Recommendation Catalogue Chapter AuthorIntroduction Writer BookEditor ChiefEditor Translator "
            + "Illustrator Photographer Checker Dictate Tidier Rewriter OtherAuthor WordNum Pages Kind BookSizeID Sheet Weight Measurement PublishDate CIP "
            + "ThemeWord KindSale CoverFlag").Split(' ');

        /// <summary>The caller's book rows: each row's fields as "Name=value" pairs, the rest empty.</summary>
        private static DataTable Books(params string[][] rows)
        {
            // Every audit column is always present, so a rule never meets a missing column; fields
            // that the caller does not give keep the column default.
            DataTable dt = new DataTable();
            foreach (string c in AuditColumns)
                dt.Columns.Add(c);
            foreach (string[] fields in rows)
            {
                DataRow r = dt.Rows.Add();
                // The text before '=' must be one of AuditColumns, otherwise the DataRow indexer
                // throws.
                foreach (string f in fields)
                    r[f.Split('=')[0]] = f.Split('=')[1];
            }
            return dt;
        }

        [Fact]
        public void AuditFlagsAFaultyRecordAndFiltersByQuestion()
        {
            // Question 109 differs from the others in its last two values, and it is the one shown
            // without its number in RowQuestion and left out of ToSubmitQuestion.
            Sql(@"INSERT INTO Std_BookQuestion VALUES (1, '内容简介显示不全', 1, 1, 1), (109, '内容简介未含书名', 1, 0, 0),
                (5, '字数与页数相同', 2, 1, 1), (7, '出版日期有误', 2, 1, 1)");
            BLL_StdTaskProcess bll = new BLL_StdTaskProcess();
            Assert.Equal(4, bll.LstBookQuestion.Count);
            // With true, GetQuestionInfo returns "[id]text;". For an unknown ID such as 999 only
            // the ";" remains; without the flag it returns the bare text.
            Assert.Equal("[1]内容简介显示不全;", bll.GetQuestionInfo(1, true));
            Assert.Equal("内容简介未含书名", bll.GetQuestionInfo(109));
            Assert.Equal(";", bll.GetQuestionInfo(999, true));

            // The first book is built to raise all four seeded questions, and the second to raise
            // none.
            DataTable dt = bll.CalcDataRowQuestion(Books(
                new[] { "Title=红楼梦", "Abstract=讲述了贾宝玉的故事，", "Writer=曹雪芹", "Translator=--", "WordNum=300", "Pages=300", "PublishDate=194812", "CIP=I242.4" },
                new[] { "Title=三体", "Writer=刘慈欣", "Translator=--", "PublishDate=201901", "CIP=I247.5", "ThemeWord=长篇小说-中国-当代" }));
            // RowQuestion ends every entry with ';', while ToSubmitQuestion puts each numbered
            // question on its own CRLF-ended line and skips 109.
            Assert.Equal("[1]内容简介显示不全;内容简介未含书名;[5]字数与页数相同;[7]出版日期有误;", dt.Rows[0]["RowQuestion"]);
            Assert.Equal("[1]内容简介显示不全\r\n[5]字数与页数相同\r\n[7]出版日期有误\r\n", dt.Rows[0]["ToSubmitQuestion"]);
            Assert.Equal("", dt.Rows[1]["RowQuestion"]);

            // The bool overload keeps the rows with questions (true) or without them (false). The
            // list overload keeps the rows whose questions contain one of the given words, so "开本"
            // matches nothing here.
            Assert.Equal("红楼梦", bll.GetTableByQuestionConditon(dt, true).Rows.Cast<DataRow>().Single()["Title"]);
            Assert.Equal("三体", bll.GetTableByQuestionConditon(dt, false).Rows.Cast<DataRow>().Single()["Title"]);
            Assert.Equal("红楼梦", bll.GetTableByQuestionConditon(dt, new List<string> { "出版日期" }).Rows.Cast<DataRow>().Single()["Title"]);
            Assert.Empty(bll.GetTableByQuestionConditon(dt, new List<string> { "开本" }).Rows);
        }

        [Fact]
        public void AuditTakesExemptKindsAndSheetSizesFromTheirOwnTables()
        {
            // Questions 115 to 117 have 0 in the last column and appear without a number. The
            // exempt-kind rows and the 32-sheet size come from tables, not from code.
            Sql(@"INSERT INTO Std_BookQuestion VALUES (115, '字数有误', 2, 1, 0), (116, '页数有误', 2, 1, 0), (117, '开本信息不足', 2, 0, 0), (6, '印张与页数不符', 2, 1, 1);
                INSERT INTO Std_QuestionExemptKind VALUES (1, 'K'), (2, 'J'), (3, 'K');
                INSERT INTO BaseInfo_BookSize (bookSizeID, bookSize, BookSizeValue) VALUES (32, '32开', 32)");
            // Books 1 and 2 carry identical fields and differ only in kind, J against K, yet they
            // get different questions. With 320 pages and size 32, a sheet count of 8 raises
            // question 6 while 12 passes.
            DataTable dt = new BLL_StdTaskProcess().CalcDataRowQuestion(Books(
                new[] { "Kind=J", "WordNum=8", "Pages=15", "BookSizeID=1" },
                new[] { "Kind=K", "WordNum=8", "Pages=15", "BookSizeID=1" },
                new[] { "Kind=I", "Pages=320", "BookSizeID=32", "Sheet=8" },
                new[] { "Kind=I", "Pages=320", "BookSizeID=32", "Sheet=12" }));
            Assert.Equal(new[] { "字数有误;开本信息不足;", "页数有误;", "[6]印张与页数不符;", "" }, dt.Rows.Cast<DataRow>().Select(r => r["RowQuestion"]));
        }

        #endregion

        #region 3. audit-stage rules

        [Fact]
        public void BasicAuditAndEditingStagesDecideByAuditState()
        {
            // StdTrailB and StdTrailE are used through the same interface, so every assertion
            // compares the two stages on the same audit state.
            IStdTrailIntf b = new StdTrailB(), e = new StdTrailE();
            int init = (int)EStdAudit.seInit, ret = (int)EStdAudit.seReturn, wrong = (int)EStdAudit.seWrongValue,
                wait = (int)EStdAudit.seWaitValue, ok = (int)EStdAudit.seOKValue;
            // an edit is refused in the basic audit unless the record was sent back, in editing once it is found wrong or waits
            Assert.False(b.CanEanbleModify(init, 0));
            Assert.True(b.CanEanbleModify(ret, 0));
            // The editing stage allows an edit at init and at OK, and refuses it once the record
            // is wrong or waiting.
            Assert.Equal(new[] { true, false, false, true }, new[] { init, wrong, wait, ok }.Select(s => e.CanEanbleModify(s, 0)));
            // Basic audit lets an initial record move on but not a returned one; editing lets a
            // waiting record move on but not a wrong one.
            Assert.True(b.IsCanNext(init) && !b.IsCanNext(ret) && e.IsCanNext(wait) && !e.IsCanNext(wrong));
            Assert.True(e.IsReturn(wrong) && !b.IsReturn(wrong));
            // A batch action sets init in basic audit and OK in editing.
            Assert.Equal(init, b.BatStdAuditValue());
            Assert.Equal(ok, e.BatStdAuditValue());
            // The field list comes back only when the state moves from OK to wrong; the opposite
            // move returns an empty string.
            Assert.Equal("", e.SetRetFieldV("书名;作者", wrong, ok));
            Assert.Equal("书名;作者", e.SetRetFieldV("书名;作者", ok, wrong));
            // books to complete: type-1 fields are read-only, though the title stays open in editing
            Assert.True(b.SetTbReadOnly("Title", 1, 1) && !e.SetTbReadOnly("Title", 1, 1) && e.SetTbReadOnly("Author", 1, 1));
            // With the values 0 and 2 the basic stage still locks the title, and in editing Author
            // with a last value of 0 stays editable.
            Assert.True(b.SetTbReadOnly("Title", 0, 2) && !e.SetTbReadOnly("Author", 1, 0));
        }

        #endregion

        #region 4. crawler images

        [Fact]
        public void ExportCoversGalleryImagesAndIllustrationsOfACrawlTask()
        {
            // Each fixture file contains its own relative path, so a copied file can be traced to
            // its source. File 111_1 tests that book 11's prefix does not catch book 111.
            string src = Path.Combine(Dir, "crawler"), tgt = Path.Combine(Dir, "out");
            // The exporter finds the source folders through this configuration key.
            CommonLib.GlbFuncIntf.WriteCfgByString("CrawlerImageDir", src);
            foreach (string f in new[] { "Cover/11.jpg", "Cover/12.png", "Cover/13.jpg", "Other/11_1.jpg", "Other/11_2.jpg", "Other/111_1.jpg", "Illustration/12_1.jpg" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(src, f)));
                File.WriteAllText(Path.Combine(src, f), f);
            }
            // Task 7 holds books 11 to 14 from crawlers 1, 2, 3 and 1; book 111 belongs to task 8,
            // and book 14 has no image file.
            Sql(@"INSERT INTO Crawler_Config (ID, CrawlerName) VALUES (1, '当当'), (2, '京东'), (3, '亚马逊');
                INSERT INTO AutoCrawlTaskManager VALUES (7, 11, 1, 1), (7, 12, 2, 0), (7, 13, 3, 0), (8, 111, 1, 0), (7, 14, 1, 1)");
            BLL_AutoCrawlTaskManager bll = new BLL_AutoCrawlTaskManager();
            List<string> progress = new List<string>();
            Action<int, int, int> fun = (rows, done, found) => progress.Add(rows + "/" + done + "/" + found);

            // The crawler list may contain spaces. Crawlers 1 and 2 give task 7 three books (11,
            // 12, 14), so rows is 3; found stops at 2 because book 14 has no cover.
            bll.ExportImage("1, 2", 7, "20240501", tgt, fun);
            Assert.Equal(Path.Combine(tgt, "20240501_爬虫封面"), bll.ImageDir);
            // Each copy is renamed crawler name, underscore, original file name, keeping its
            // extension; book 13 of crawler 3 is left out.
            Assert.Equal(new[] { "当当_11.jpg", "京东_12.png" }.OrderBy(n => n), Directory.GetFiles(bll.ImageDir).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("Cover/12.png", File.ReadAllText(Path.Combine(bll.ImageDir, "京东_12.png")));
            Assert.Equal(new[] { "3/1/1", "3/2/2", "3/3/2" }, progress);

            // ImageDir points at a fresh folder for each kind of export, so only gallery files are
            // listed here; a null progress callback is accepted.
            bll.ExportMultImage("1,2", 7, "20240501", tgt, null);
            Assert.Equal(new[] { "当当_11_1.jpg", "当当_11_2.jpg" }, Directory.GetFiles(bll.ImageDir).Select(Path.GetFileName).OrderBy(n => n));
            // ImageCnt is 1 though two files were copied, since both belong to book 11.
            Assert.Equal(1, bll.ImageCnt);
            bll.ExportIllustration("1,2", 7, "20240501", tgt, null);
            Assert.Equal(Path.Combine(tgt, "20240501_爬虫内页插图", "京东_12_1.jpg"), Directory.GetFiles(bll.ImageDir).Single());
            Assert.Equal(1, bll.ImageCnt);

            // Task 7 reports 2 and an unknown task 9 reports 0.
            Assert.Equal(2, bll.TaskDownloadImageIsWaiting(7));
            Assert.Equal(0, bll.TaskDownloadImageIsWaiting(9));
        }

        #endregion

        #region 5. crawler configuration and categories

        [Fact]
        public void CrawlerConfigDeletesAnImportAndSortInfoRunsTheCallersSql()
        {
            Sql(@"INSERT INTO Crawler_Config (ID, CrawlerName, CreateTime) VALUES (1, '当当', '2024-05-01 10:00'), (2, '京东', '2024-05-01 10:00'), (3, '亚马逊', '2024-05-02 09:00')");
            BLL_Crawler_Config config = new BLL_Crawler_Config();
            // sqlCondition is added to the query as written, so it needs its own leading AND.
            config.MD.sqlCondition = " AND CreateTime LIKE '2024-05-01%'";
            Assert.Equal(2, config.GetDataTable().Rows.Count);
            // DeleteExcel removes the rows with the given create time and returns the count;
            // repeating it deletes nothing.
            Assert.Equal(2, config.DeleteExcel("2024-05-01 10:00"));
            Assert.Equal(0, config.DeleteExcel("2024-05-01 10:00"));
            config.ExecuteNonQuery("DELETE FROM Crawler_Config");
            Assert.Equal("3,亚马逊", Rows("SELECT ID, CrawlerName FROM Crawler_Config"));

            BLL_Crawler_SortInfo sort = new BLL_Crawler_SortInfo();
            // The sort-info class runs the caller's statement as given.
            sort.ExecuteNonQuery("INSERT INTO Crawler_SortInfo (ID) VALUES (5), (6)");
            sort.MD.sqlCondition = " AND ID = 6";
            Assert.Equal(1, sort.Delete());
            // With the condition cleared, Scalar returns the first column of the only row left, ID
            // 5.
            sort.MD.sqlCondition = null;
            Assert.Equal(5, Convert.ToInt32(sort.Scalar()));
        }

        #endregion

        #region 6. crawled spreadsheet

        [Fact]
        public void SpiderFileIsCleanedByRulesAndFormatsAndLoadedThroughTheMapping()
        {
            string xls = Path.Combine(Dir, "spider.xls");
            HSSFWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("s");
            // The first header is lower case with a trailing space, yet it still lands in the ISBN
            // column of the mapping.
            string[] header = { "isbn ", "书名", "版次", "作者", "定价", "出版日期", "CIP分类", "内容简介" };
            IRow r0 = sheet.CreateRow(0), r1 = sheet.CreateRow(1), r2 = sheet.CreateRow(2);
            for (int i = 0; i < header.Length; i++)
                r0.CreateCell(i).SetCellValue(header[i]);
            // Every value of row 1 needs cleaning: a prefix, an edition in the title, an edition
            // phrase, brackets and a trailing comma in the author, a currency sign and unit, a
            // Chinese date, a spaced lower-case CIP, and HTML with blank lines.
            string[] v1 = { "ISBN:9787536692930", "三体（第2版）", "第1版第3次印刷", "（美）刘 慈欣，", "￥23.00元", "2008年1月", "i 247.5", "<p>地球往事</p>\n\n  第一部" };
            for (int i = 0; i < v1.Length; i++)
                r1.CreateCell(i).SetCellValue(v1[i]);
            // Row 2 has a numeric ISBN cell, a 501-character title and a real date cell with a
            // yyyy-mm-dd format, with the other cells absent.
            r2.CreateCell(0).SetCellValue(9787020002207d);
            r2.CreateCell(1).SetCellValue(new string('长', 501));
            ICell date = r2.CreateCell(5);
            date.SetCellValue(new DateTime(2019, 1, 15));
            date.CellStyle = book.CreateCellStyle();
            date.CellStyle.DataFormat = book.CreateDataFormat().GetFormat("yyyy-mm-dd");
            using (FileStream fs = File.Create(xls))
                book.Write(fs);

            DataTable rules = new DataTable();
            foreach (string c in new[] { "ReplaceField", "ReplaceTypeID", "OriString", "NewString" })
                rules.Columns.Add(c);
            // A type 5 rule on ISBN removes the "ISBN:" prefix; a type 1 rule on the title
            // replaces "三体" with "三体Ⅰ".
            rules.Rows.Add("ISBN", 5, "ISBN:", "");
            rules.Rows.Add("书名", 1, "三体", "三体Ⅰ");
            DataTable mapping = new DataTable();
            mapping.Columns.Add("SourceColumn");
            mapping.Columns.Add("DestinationColumn");
            // SID is mapped although the sheet lacks it; every row receives the SID passed to the
            // constructor.
            foreach (string m in "SID=SID ISBN=ISBN 书名=Title 版次=BookVersion 作者=Author 定价=Price 出版日期=PublishDate CIP分类=CIP 内容简介=Abstract".Split(' '))
                mapping.Rows.Add(m.Split('='));

            BLL_SpiderFileCompare bll = new BLL_SpiderFileCompare(rules, mapping, xls, "s-1");
            List<string> events = new List<string>();
            ManualResetEventSlim end = new ManualResetEventSlim();
            // The start event has an empty message, the written event carries the row count (2),
            // and the end event carries the SID.
            bll.OnStratGetPara += (s, a) => events.Add("start:" + a.Message);
            bll.OnWriteToServerOver += (s, a) => events.Add("written:" + a.Message);
            bll.OnEndSetPara += (s, a) => { events.Add("end:" + a.Message); end.Set(); };
            // StartTransform returns before the work ends, so the test waits up to 30 seconds for
            // the end event.
            bll.StartTransform();
            Assert.True(end.Wait(30000));
            Assert.Equal(new[] { "start:", "written:2", "end:s-1" }, events);
            // Nine columns: the eight sheet headers plus SID.
            Assert.Equal(9, bll.Table.Columns.Count);
            // HTML dropped, rules per column, edition taken from the title, over-long text blanked
            Assert.Equal("s-1,9787536692930,三体Ⅰ（第2版）,2版,[美]刘 慈欣,23.00,200801,I247.5,地球往事\r\n第一部 | s-1,9787020002207,,,,0,201901,,",
                Rows("SELECT SID, ISBN, Title, BookVersion, Author, Price, PublishDate, CIP, Abstract FROM OBSpiderFileCompare ORDER BY ID"));
        }

        [Fact]
        public void SpiderFileWithABlankOrRepeatedHeaderAndABlankRowKeepsEachValueInItsColumn()
        {
            // Column 3 repeats the ISBN header in lower case, column 4 has no header, and an empty
            // row separates the two data rows.
            string xls = Excel("spider2.xls", new object[] { "ISBN", "书名", "isbn", null, "定价" },
                new object[] { "9787536692930", "三体", "x", "y", "23" }, new object[0], new object[] { "9787020002207", "活着", "x", "y", "20" });
            // The rules table has a single column and no rows, so no replacement applies.
            DataTable rules = new DataTable(), mapping = new DataTable();
            rules.Columns.Add("ReplaceField");
            mapping.Columns.Add("SourceColumn");
            mapping.Columns.Add("DestinationColumn");
            foreach (string m in "SID=SID ISBN=ISBN 书名=Title 定价=Price".Split(' '))
                mapping.Rows.Add(m.Split('='));
            BLL_SpiderFileCompare bll = new BLL_SpiderFileCompare(rules, mapping, xls, "s-2");
            ManualResetEventSlim end = new ManualResetEventSlim();
            bll.OnEndSetPara += (s, a) => end.Set();
            bll.StartTransform();
            Assert.True(end.Wait(30000));
            // The empty row yields no record, and the values of the duplicate and blank headers
            // never shift Title or Price.
            Assert.Equal("s-2,9787536692930,三体,23 | s-2,9787020002207,活着,20", Rows("SELECT SID, ISBN, Title, Price FROM OBSpiderFileCompare ORDER BY ID"));
        }

        #endregion
    }
}
