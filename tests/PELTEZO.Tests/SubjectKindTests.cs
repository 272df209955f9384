/*
 * Checks the project-kind business classes and the JD book import against a fresh database for
 * each test. The areas covered are kind-tree and keyword-map imports from CSV or Excel, automatic
 * and Excel-driven book classification, extraction of the project's books into a task, and JD
 * files loaded into per-period tables. Each test writes its input into the test folder with Csv or
 * Excel, runs a BLL class and compares database contents through Rows, which joins values by
 * commas and rows by " | ". The constructor sets the current user, whose name the imports record
 * as operator.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OBModel;
using OBModel._02DataStandard.WebStoreDataHandle.JD;
using PELTEZO._02DataStandard.SubjectKind;
using PELTEZO._02DataStandard.WebStoreDataHandle.JD;
using Xunit;

namespace PELTEZO.Tests
{
    public class SubjectKindTests : TestDb
    {
        /// <summary>
        /// Header of a JD file with eleven columns; tests remove or respace single names to
        /// exercise the column checks.
        /// </summary>
        private const string JdHead = "商品编号,商品名称,ISBN书号,定价,售价,商家编号,商家名称,销量,出版社,链接,二级分类";

        public SubjectKindTests()
        {
            // The operator columns checked later hold this user's name.
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "张三", "", ""));
        }

        private string Csv(string name, params string[] lines)
        {
            string file = Path.Combine(Dir, name);
            // Lines are joined with CRLF, and a final CRLF is added; Encoding.UTF8 makes
            // WriteAllText write a byte-order mark first.
            File.WriteAllText(file, string.Join("\r\n", lines) + "\r\n", Encoding.UTF8);
            return file;
        }

        /// <summary>A sheet of text cells, one line of comma-separated values a row.</summary>
        private string Excel(string name, params string[] lines)
        {
            string file = Path.Combine(Dir, name);
            // A name ending in .xls gives an HSSF workbook, and any other name gives XSSF.
            IWorkbook book = name.EndsWith(".xls") ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < lines.Length; r++)
            {
                // Overloads the base class's Excel(object[][]): here every value, empty ones
                // included, becomes a text cell, and a value cannot contain a comma.
                string[] values = lines[r].Split(',');
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < values.Length; c++)
                    row.CreateCell(c).SetCellValue(values[c]);
            }
            using (FileStream fs = File.Create(file))
                book.Write(fs);
            return file;
        }

        [Fact]
        public void ImportsAKindTreeBelowATitleRowAndChecksAKind()
        {
            BLL_ProjectKindInfo bll = new BLL_ProjectKindInfo();
            // The first row is a title line, and the header is on the second row, which the import
            // is expected to locate.
            bll.MD.FilePath = Excel("kinds.xlsx", "项目分类表", "分类ID,分类名称,上级分类ID,上级分类名称,备注", "01,文学,,,顶级", "0101,小说,01,文学,");

            Assert.Empty(bll.ImportValidataNull());
            Assert.Equal("导入成功", bll.ImportBookData());
            // SELECT * yields four columns, so the remark is not stored; the top kind keeps an
            // empty parent ID and parent name.
            Assert.Equal("01,文学,, | 0101,小说,01,文学", Rows("SELECT * FROM ProjectKindInfo ORDER BY KindID"));
            // The check passes only when the name and the ID belong to the same row.
            Assert.True(bll.CheckKindExist("小说", "0101"));
            Assert.False(bll.CheckKindExist("小说", "01"));
        }

        [Fact]
        public void KindTreeFilesWithBlankKindsOrAMissingColumnAreFound()
        {
            BLL_ProjectKindInfo bll = new BLL_ProjectKindInfo();
            bll.MD.FilePath = Csv("blank.csv", "分类ID,分类名称,上级分类ID,上级分类名称", "01,文学,,", "02,,,", ",科技,,");
            Assert.Equal(new[] { 3, 4 }, bll.ImportValidataNull());

            bll.MD.FilePath = Csv("missing.csv", "分类ID,分类名称,上级分类ID", "01,文学,");
            Assert.Equal("导入失败,缺少字段：上级分类名称,请检查后重新导入!", bll.ImportBookData());
            // A missing column rejects the whole file before anything is inserted.
            Assert.Equal("0", Rows("SELECT COUNT(*) FROM ProjectKindInfo"));
        }

        [Fact]
        public void HeadersWithAnInnerSpaceKeepTheirColumnsInKindTreesAndJdFiles()
        {
            BLL_ProjectKindInfo bll = new BLL_ProjectKindInfo();
            // Spaces inside header names must still match their columns, here in the kind tree and
            // below in the ISBN header of a JD file.
            bll.MD.FilePath = Csv("space.csv", "分类 ID,分类名称,上级分类ID,上级 分类名称", "01,文学,,", "0101,小说,01,文学");
            Assert.Empty(bll.ImportValidataNull());
            Assert.Equal("导入成功", bll.ImportBookData());
            Assert.Equal("01,文学,, | 0101,小说,01,文学", Rows("SELECT * FROM ProjectKindInfo ORDER BY KindID"));

            List<string> messages = new List<string>(), errors = new List<string>();
            JdImport("209901", messages, errors, Csv("jd.csv", JdHead.Replace("ISBN书号", "ISBN 书号"), "102,围城,9787020000005,30,28,S3,店三,7,人民文学出版社,,小说"));
            Assert.Empty(errors);
            Assert.Equal("102,9787020000005", Rows("SELECT BookID, Isbn FROM OB_BookImport_JD_209901"));
        }

        [Fact]
        public void ImportsTheKeywordMapOnceARuleAndRefusesAFileWithoutPriority()
        {
            BLL_ProjectKindMapInfo bll = new BLL_ProjectKindMapInfo();
            // The second row repeats the first rule and differs only in its remark.
            bll.MD.FilePath = Csv("map.csv", "分类ID,分类,关键词,包含类型,优先级,备注", "01,文学,小说,0,1,", "01,文学,小说,0,1,重复", "02,科技,编程,1,2,");

            Assert.Equal("导入成功", bll.ImportBookData());
            // The duplicate rule is stored once. The query lists Priority before ContainType, the
            // reverse of the file's column order.
            Assert.Equal("01,小说,1,0 | 02,编程,2,1", Rows("SELECT KindID, Keyword, Priority, ContainType FROM ProjectKindMapInfo ORDER BY KindID"));

            bll.MD.FilePath = Csv("map2.csv", "分类ID,分类,关键词,包含类型", "03,艺术,绘画,0");
            // Without the priority column the file is refused, and the two stored rules stay.
            Assert.Equal("导入失败,缺少字段：优先级，请检查后重新导入!", bll.ImportBookData());
            Assert.Equal("2", Rows("SELECT COUNT(*) FROM ProjectKindMapInfo"));
        }

        [Fact]
        public void AutoKindGivesEachUnclassifiedBookItsFirstRuleByPriority()
        {
            // Expected outcome: book 1 gets B. Book 2 matches both A and C and gets A, whose
            // priority 2 is below C's 3. Book 3 matches C through its series title. Book 4 gets
            // nothing, although D's keyword equals its title. Book 5 has no OB_BookInfo row. Book
            // 6 keeps Z.
            Sql(@"INSERT INTO ProjectKindMapInfo VALUES ('C', '全集', 3, 2), ('A', '童话', 2, 0), ('B', '三体', 1, 1), ('D', '数学', 0, 9);
                INSERT INTO OB_BookInfo (BookID, Title, SeriesTitle) VALUES (1, '三体II', ''), (2, '格林童话全集', ''), (3, '安徒生', '安徒生全集'), (4, '数学', ''), (6, '三体', '');
                INSERT INTO ProjectBookKindInfo VALUES (1, NULL), (2, ''), (3, NULL), (4, NULL), (5, NULL), (6, 'Z');");
            BLL_ProjectBookKindInfo bll = new BLL_ProjectBookKindInfo();
            int asked = 0;
            List<string> progress = new List<string>();

            // The confirm callback receives 5, the count of books with a NULL or empty kind;
            // returning false stops the run before any progress, leaving only Z set.
            bll.AutoKind(n => { asked = n; return false; }, (cur, max) => progress.Add(cur + "/" + max));
            Assert.Equal(new object[] { 5, 0, "1" }, new object[] { asked, progress.Count, Rows("SELECT COUNT(ProKindID) FROM ProjectBookKindInfo WHERE ProKindID <> ''") });

            bll.AutoKind(n => true, (cur, max) => progress.Add(cur + "/" + max));
            // Three books classified and two failed (4 and 5); progress ends at 5/5.
            Assert.Equal(new[] { 3, 2 }, new[] { bll.SucessCnt, bll.FailCnt });
            Assert.Equal("1,B | 2,A | 3,C | 4, | 5, | 6,Z", Rows("SELECT BookID, ProKindID FROM ProjectBookKindInfo ORDER BY BookID"));
            Assert.Equal("5/5", progress.Last());
        }

        [Theory]
        [InlineData("pairs.xls")]
        [InlineData("pairs.xlsx")]
        public void ImportsBookKindPairsFromExcelSkippingBadBooksAndUnknownKinds(string name)
        {
            Sql("INSERT INTO ProjectKindInfo (KindID, KindName) VALUES ('01', '文学'), ('02', '科技'); INSERT INTO ProjectBookKindInfo VALUES (1, NULL);");
            // Rows after the header: a valid pair, a non-numeric book ID, an unknown kind 99, and
            // book 3, which has no ProjectBookKindInfo row yet.
            string file = Excel(name, "书目ID,分类ID", "1,01", "abc,01", "2,99", "3,02");
            BLL_ProjectBookKindInfo bll = new BLL_ProjectBookKindInfo();
            List<string> progress = new List<string>();

            Assert.True(bll.ImportFromExcel(file, (cur, max) => progress.Add(cur + "/" + max)));
            Assert.Equal(new[] { 2, 2 }, new[] { bll.SucessCnt, bll.FailCnt });
            // Book 3 gains a row; book 2 does not, because its kind is unknown.
            Assert.Equal("1,01 | 3,02", Rows("SELECT BookID, ProKindID FROM ProjectBookKindInfo ORDER BY BookID"));
            // Progress is reported once for each data row, out of four.
            Assert.Equal("1/4,2/4,3/4,4/4", string.Join(",", progress));
        }

        [Fact]
        public void ExtractsTheProjectsBooksIntoATaskInBatchesOfAThousand()
        {
            // Makes 1001 books whose kind alternates K1/K0 by odd or even ID; only book 1001 has
            // catalogue details.
            Sql(@"WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 1001)
                INSERT INTO ProjectBookKindInfo SELECT i, 'K' || (i % 2) FROM n;
                INSERT INTO OB_BookInfo (BookID, ISBN, Title, Price) VALUES (1001, '9787302123453', '三体', 23.5);");
            BLL_ProjectBookExtract bll = new BLL_ProjectBookExtract();
            List<string> progress = new List<string>();

            bll.Extract((cur, max, msg) => progress.Add(cur + "/" + max + " " + msg));

            // Progress comes after each batch of 1000 and once more at the end, so 1001 books give
            // 1000/1001 and then 1001/1001.
            Assert.Equal(new[] { "0/0 正在查询数据", "0/0 正在插入任务数据", "1000/1001 正在提取书目信息", "1001/1001 提取完成！" }, progress);
            Assert.Equal("1,张三,1001", Rows("SELECT ExtractID, Operator, BookCount FROM ProjectBookExtract"));
            // Books without an OB_BookInfo row still get a detail row, making 1001 in all.
            Assert.Equal("1001", Rows("SELECT COUNT(*) FROM ProjectBookExtractDetail WHERE ExtractID = 1"));
            Assert.Equal("K1,9787302123453,三体,23.5", Rows("SELECT ProKindID, ISBN, Title, Price FROM ProjectBookExtractDetail WHERE BookID = 1001"));
            // The temporary work table is empty again after the extract.
            Assert.Equal("0", Rows("SELECT COUNT(*) FROM temp.Tmp_ProjectBookExtract"));
        }

        private BLL_BookImport_JD JdImport(string period, List<string> messages, List<string> errors, params string[] files)
        {
            BLL_BookImport_JD bll = new BLL_BookImport_JD();
            bll.TaskCallBack = messages.Add;
            bll.CloseProgressBar = errors.Add;
            // TablenNameExt selects the target table, OB_BookImport_JD_ followed by the period.
            bll.BatchImportData(new MD_BookImport_JD { FilePath = files, FileNumSum = files.Length, TablenNameExt = period });
            return bll;
        }

        [Fact]
        public void ImportsJdFilesIntoTheTableOfTheirPeriodAndListsThePeriods()
        {
            // This xlsx has a title row above the header, and its first data row exercises
            // cleanup. An HTML-escaped ampersand, a hyphenated ISBN, "39.80", a non-numeric price,
            // full-width letters, a sales count with the 万 unit and a non-URL link are expected
            // back as &, bare digits, 39.8, empty, AB1, 30000 and an item URL built from the book
            // ID.
            string xlsx = Excel("jd1.xlsx", "京东图书", JdHead, "100,三体&amp;II,978-7-302-12345-3,39.80,abc,ＡＢ１,京东自营,3万,清华大学出版社,x,科幻", "101,活着,,20,15,S2,店二,5,作家出版社,,小说");
            string csv = Csv("jd2.csv", JdHead, "102,围城,9787020000005,30,28,S3,店三,7,人民文学出版社,,小说");
            List<string> messages = new List<string>(), errors = new List<string>();

            BLL_BookImport_JD bll = JdImport("209901", messages, errors, xlsx, csv);
            Assert.Empty(errors);
            Assert.Equal(3, bll.ImportSum);
            // The final message gives the row count and the elapsed whole seconds.
            Assert.Matches("^成功导入3条，总耗时：\\d+ 秒$", messages.Last());
            Assert.Equal("100,三体&II,9787302123453,39.8,,AB1,30000,http://item.jd.com/100.html,科幻,张三 | 101,活着,,20,15,S2,5,http://item.jd.com/101.html,小说,张三 | 102,围城,9787020000005,30,28,S3,7,http://item.jd.com/102.html,小说,张三",
                Rows("SELECT BookID, BookName, Isbn, Price, DiscountPrice, StoreID, SaleMonth, Link, KindName, Operator FROM OB_BookImport_JD_209901 ORDER BY ID"));

            JdImport("209901", messages, errors, csv);
            JdImport("209812", messages, errors, csv);
            // Reloading a period replaces its rows: one single-row file leaves a count of 1, not
            // 4.
            Assert.Equal("1", Rows("SELECT COUNT(*) FROM OB_BookImport_JD_209901"));
            // The list starts with a -1 placeholder row, followed by one row for each period
            // table.
            Assert.Equal("-1,---请选择期数--- | 209901,209901 | 209812,209812", Rows(bll.GetDataTableQiShu(new MD_BookImport_JD())));

            System.Data.DataTable periods = bll.InitPeriodList();
            Assert.Equal(new[] { "-1", DateTime.Now.AddMonths(1).ToString("yyyyMM"), "301712" }, new[] { 0, 1, 13 }.Select(i => periods.Rows[i]["Period_ID"].ToString()));
        }

        private static string Rows(System.Data.DataTable dt)
        {
            // Same joining as the base Rows, for a DataTable that is already in hand.
            return string.Join(" | ", dt.Rows.Cast<System.Data.DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        [Fact]
        public void AJdFileWithoutAColumnStopsTheBatch()
        {
            // This header lacks the publisher column.
            string bad = Csv("bad.csv", JdHead.Replace(",出版社", ""), "100,三体,9787302123453,39,30,S1,店一,1,x,科幻");
            string good = Csv("good.csv", JdHead, "102,围城,9787020000005,30,28,S3,店三,7,人民文学出版社,,小说");
            List<string> messages = new List<string>(), errors = new List<string>();

            BLL_BookImport_JD bll = JdImport("209901", messages, errors, bad, good);
            // The first file's error ends the batch, so the good second file is not loaded and no
            // period table appears.
            Assert.Equal(new[] { "第1个文件导入出错.缺少字段：出版社，请检查!" }, errors);
            Assert.Equal("-1,---请选择期数---", Rows(bll.GetDataTableQiShu(new MD_BookImport_JD())));
        }

        [Fact]
        public void AJdFileTheDatabaseRefusesIsTakenBackWholeAndTheEarlierFileKept()
        {
            string good = Csv("good.csv", JdHead, "102,围城,9787020000005,30,28,S3,店三,7,人民文学出版社,,小说");
            List<string> messages = new List<string>(), errors = new List<string>();
            BLL_BookImport_JD bll = JdImport("209901", messages, errors, good);
            // The trigger aborts any insert whose BookID is 'bad'.
            Sql("CREATE TRIGGER refuse BEFORE INSERT ON OB_BookImport_JD_209901 WHEN NEW.BookID = 'bad' BEGIN SELECT RAISE(ABORT, 'refused'); END;");
            // The file has 1000 good rows and a failing 1001st row, so the failure comes after the
            // first batch of 1000.
            string big = Csv("big.csv", new[] { JdHead }.Concat(Enumerable.Range(1, 1000).Select(i => i + ",书" + i + ",,10,9,S,店,1,社,,类")).Concat(new[] { "bad,坏,,10,9,S,店,1,社,,类" }).ToArray());

            Assert.Throws<Exception>(() => bll.ImportData(new MD_BookImport_JD { FilePath = new[] { big }, CurrentFileNum = 1, FileNumSum = 1, TablenNameExt = "209901" }));
            // The progress count reaches 1001 before the failure is reported.
            Assert.Equal(new[] { "已导入：1001", "导入失败,数据批量插入数据库时失败,请重新导入." }, messages.Skip(messages.Count - 2));
            Assert.Equal(new[] { "第1个文件导入出错.数据插入数据库时失败" }, errors);
            // Only the earlier file's book remains: the 1000 rows already inserted and the
            // replacement of the old rows are both undone.
            Assert.Equal("102", Rows("SELECT group_concat(BookID) FROM OB_BookImport_JD_209901"));
        }
    }
}
