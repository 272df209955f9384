/*
 * Tests book classification, non-book detection, kind checking, marking, mark maintenance, brand
 * import and true-ID checks against the test database. Formula stores a rule as a Sys_KindFormula
 * row plus the node rows that BLL_KindConfigCore.GenerateNodeTable makes from its text, and the
 * classes under test read those rows; Eval builds the same node list in memory and checks one book
 * against its first node. Rule text is brace groups of [field][operator][value] conditions joined
 * by & or |. Two tests set service URLs in the config, one to an unreachable port and one to the
 * URL of Servers.Http.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using CommonLib;
using NPOI.XSSF.UserModel;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation;
using PELTEZO._01DataTecDtp.BookBaseInfo.KindDetect;
using PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat;
using PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using PELTEZO._01DataTecDtp.BookBaseInfo.PublishBrand;
using Xunit;

namespace PELTEZO.Tests
{
    public class KindAutomationTests : TestDb
    {
        private static object Value(string sql)
        {
            // Returns the first cell of the first row; it throws when the query returns no rows.
            return BLL_GlbFunc.TestGetTable(sql).Rows[0][0];
        }

        /// <summary>A stored formula with its node tree, as the formula editor keeps it.</summary>
        private static void Formula(int id, int type, string kind, string parentKind, int sortID, string formula)
        {
            // The values go into the insert in positional order; the tests below use type 0 for
            // classification, 1 for kind checks, 2 for marks and 3 for non-book rules.
            Sql(string.Format("INSERT INTO Sys_KindFormula VALUES ({0}, {1}, '{2}', '{3}', {4})", id, type, kind, parentKind, sortID));
            // Each generated node is copied with IsAnd stored as 1 or 0, so the stored tree
            // matches what GenerateNodeTable builds.
            foreach (DataRow r in BLL_KindConfigCore.GenerateNodeTable(formula, id).Rows)
                Sql(string.Format("INSERT INTO Sys_KindFormulaNode VALUES ({0}, {1}, {2}, '{3}', {4})",
                    r["FormulaID"], r["NodeID"], r["ParentNodeID"], r["Formula"], (bool)r["IsAnd"] ? 1 : 0));
        }

        private static bool Eval(string formula, DrateTor book)
        {
            // The formula id is fixed at 1, and nodes[0] is used as the root of the tree.
            List<ConditionNode> nodes = BLL_KindConfigCore.GenerateFormulaNodeList(1, BLL_KindConfigCore.GenerateNodeTable(formula, 1));
            return BLL_KindConfigCore.CheckCondition(book, nodes[0], nodes);
        }

        [Fact]
        public void ClassifiesByTwoLevelRulesAndWritesTheKind()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, Title) VALUES (1, '三体小说')");
            Formula(1, 0, "I", "", 1, "[T][C][小说]");
            Formula(2, 0, "I246", "I", 2, "[T][C][小说]");
            Formula(3, 0, "I247", "I", 1, "{[T][C][小说]}&{[A][C][刘]}");
            AutoKindResult result;
            // With true the chosen kind is also written to OB_BookInfo, which the next asserts
            // read.
            Assert.True(new BLL_ForKindAutomation().TryAutoKindBook(new DrateTor { BookID = 1, Title = "三体小说", Author = "刘慈欣" }, true, out result));
            Assert.Equal(new object[] { "I", "I247", (int)AutoKindTypeEnum.全自动 }, new object[] { result.Kind1, result.Kind2, result.AutoKindTypeID });
            Assert.Equal("I247", Value("SELECT Kind FROM OB_BookInfo WHERE BookID = 1"));
            Assert.Equal(3, Value("SELECT FormulaID2 FROM OB_BookAutoKind WHERE BookID = 1"));
        }

        [Fact]
        public void ReadsTheBookForTheServicesAndAnUnreachableSecondServiceGivesNoKind()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, ISBN, Title, Writer) VALUES (1, '9787302123453', '三体', '刘慈欣')");
            BLL_AutoKindService service = new BLL_AutoKindService();
            // The book is reloaded from OB_BookInfo by BookID, so the passed title is replaced and
            // a NULL Abstract comes back as an empty string.
            DrateTor book = service.GetBookDetail(new DrateTor { BookID = 1, Title = "旧" });
            Assert.Equal(new[] { "9787302123453", "三体", "刘慈欣", "" }, new[] { book.ISBN, book.Title, book.Writer, book.Abstract });
            // Nothing listens on port 1, so the call returns false and leaves Kind2 empty instead
            // of throwing.
            GlbFuncIntf.WriteCfgByString("TryKindUrl", "http://127.0.0.1:1/KindApi/BookKind/TryKind");
            AutoKindResult result;
            Assert.False(service.TryAutoKindBook_hyq(book, out result));
            Assert.Equal("", result.Kind2);
        }

        [Fact]
        public void PredictionServiceKindIsStoredWhereNoRuleClassifiesTheBook()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, Title, KindSale) VALUES (1, '星空', 'P1'), (2, '大地', 'K2')");
            // The kinds expected from the two services equal each book's KindSale, with a
            // different AutoKindTypeID for each service.
            GlbFuncIntf.WriteCfgByString("KindPredictedUrl", Servers.Http.Url + "/bookclassify/kindpredicted/book");
            GlbFuncIntf.WriteCfgByString("TryKindUrl", Servers.Http.Url + "/KindApi/BookKind/TryKind");
            AutoKindResult result;
            Assert.True(new BLL_AutoKindService().TryAutoKindBook(new DrateTor { BookID = 1, KindSale = "P1" }, out result));
            Assert.Equal(new object[] { "P1", (int)AutoKindTypeEnum.机器分类 }, new object[] { result.Kind2, result.AutoKindTypeID });
            Assert.True(new BLL_AutoKindService().TryAutoKindBook_hyq(new DrateTor { BookID = 2, KindSale = "K2" }, out result));
            Assert.Equal(new object[] { "K2", (int)AutoKindTypeEnum.智能分类 }, new object[] { result.Kind2, result.AutoKindTypeID });

            // No formula rows exist here, so the stored kind P1 and its type come from the
            // prediction service.
            Assert.True(new BLL_ForKindAutomation().TryAutoKindBook(new DrateTor { BookID = 1 }, true));
            Assert.Equal("P1", Value("SELECT Kind FROM OB_BookInfo WHERE BookID = 1"));
            Assert.Equal((int)AutoKindTypeEnum.机器分类, Value("SELECT AutoKindTypeID FROM OB_BookAutoKind WHERE BookID = 1"));
            Sql("INSERT INTO OB_BookInfo (BookID, Kind) VALUES (3, 'I247')");
            // Book 3 already has kind I247, and the asserts expect it to keep that kind after the
            // call.
            new BLL_ForKindAutomation().TryAutoKindBook(new DrateTor { BookID = 3 }, true);
            Assert.Equal("I247", Value("SELECT Kind FROM OB_BookInfo WHERE BookID = 3"));
        }

        [Fact]
        public void DetectsANonBookByEitherOfTwoConditions()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, Kind) VALUES (1, 'I')");
            // The two title conditions are joined by |, so either one is enough: a title with 台历
            // matches, while 日历的历史 holds neither 挂历 nor 台历.
            Formula(1, 3, "非书", "", 1, "{{[T][C][挂历]}|{[T][C][台历]}}");
            BLL_ForForbidAutoKind forbid = new BLL_ForForbidAutoKind();
            Assert.True(forbid.TryAutoKindBook(new DrateTor { BookID = 1, Title = "2024年台历" }, true));
            Assert.Equal((int)AutoKindTypeEnum.非书判断, Value("SELECT AutoKindTypeID FROM OB_BookAutoKind WHERE BookID = 1"));
            Assert.False(forbid.TryAutoKindBook(new DrateTor { BookID = 1, Title = "日历的历史" }, false));
        }

        [Fact]
        public void ChecksAKindAgainstEveryMatchingFormulaAfterARefresh()
        {
            BLL_ForKindDetect detect = new BLL_ForKindDetect();
            DrateTor book = new DrateTor { Title = "Python编程", Kind = "TP3" };
            List<AutoKindResult> results;
            // With no formulas stored the check fails; new rows are seen only after
            // RefreshCondition.
            Assert.False(detect.TryAutoKindBook(book, out results));
            Formula(1, 1, "TP3", "", 1, "[T][C][编程|程序]");
            // [OBK][=][TP3] compares with the book's Kind, and [python] matching the title
            // Python编程 shows the contains test ignores case; both rules match, in formula order.
            Formula(2, 1, "TP31", "", 1, "{[T][C][python]}&{[OBK][=][TP3]}");
            detect.RefreshCondition();
            Assert.True(detect.TryAutoKindBook(book, out results));
            Assert.Equal(new[] { "TP3", "TP31" }, results.Select(r => r.Kind1));
        }

        [Fact]
        public void MarksBufferedBooksAndReplacesTheMarksWhenTheKindChanged()
        {
            // TP31 sits under TP3 and H31 is separate; the title matches all three, but only
            // H31000 and TP31 are stored, so the parent is left out when its child matches.
            Formula(1, 2, "TP3", "", 1, "[T][C][计算机]");
            Formula(2, 2, "TP31", "TP3", 1, "[T][C][程序]");
            Formula(3, 2, "H31", "", 1, "[T][C][英语]");
            Sql("INSERT INTO Sys_AutoBookMarkBuffer (BookID) VALUES ('1')");
            DataTable table = new DataTable();
            // Every column is text, so IsKindChanged is given as the string False.
            foreach (string col in "BookID,Title,SeriesTitle,CIP,Author,KindSale,AuthorIntroduction,Recommendation,Chapter,ReaderGroup,JDKind,DDKind,ThemeWord,Abstract,Kind,IsKindChanged".Split(','))
                table.Columns.Add(col);
            table.Rows.Add("1", "计算机程序设计英语", null, null, null, null, null, null, null, null, null, null, null, null, null, "False");
            BLL_ForMarkAutomation marker = new BLL_ForMarkAutomation();
            marker.TryAutoMarkBook(table, true);
            Assert.Equal("H31000,TP31", Value("SELECT group_concat(MarkCode) FROM (SELECT MarkCode FROM OB_BookAutoMark WHERE BookID = 1 ORDER BY MarkCode)"));
            // Marking the buffered book also empties Sys_AutoBookMarkBuffer.
            Assert.Equal(0L, Value("SELECT COUNT(*) FROM Sys_AutoBookMarkBuffer"));
            // With IsKindChanged true, the old marks are replaced by those of the new title, which
            // matches only H31.
            Assert.True(marker.TryAutoMarkBook(new DrateTor { BookID = 1, Title = "英语语法", IsKindChanged = true }, true));
            Assert.Equal("H31000", Value("SELECT group_concat(MarkCode) FROM OB_BookAutoMark WHERE BookID = 1"));
        }

        [Fact]
        public void FormulasConvertAndEvaluateAndOrAtAnyDepth()
        {
            BLL_ForKindDetect editor = new BLL_ForKindDetect();
            Assert.True(editor.DtFieldSet.Rows.Count > 0 && editor.DtLogicSet.Rows.Count > 0);
            // With true, display names become codes and the value loses its spaces; with false,
            // codes become display names, !C turning into 不包含.
            Assert.Equal("[T][C][小说]", editor.TransformSingleCondition("[书名][包含][ 小说 ]", true));
            Assert.Equal("[书名][不包含][x]", editor.TransformSingleCondition("[T][!C][x]", false));
            // The or group and its two leaves give three node rows.
            Assert.Equal(3, editor.GenerateNodeTable("{{[T][C][a]}|{[S][C][b]}}", 7).Rows.Count);
            DrateTor book = new DrateTor { Title = "a", SeriesTitle = "zzz" };
            Assert.True(Eval("{{[T][C][a]}|{[S][C][b]}}", book));
            Assert.True(Eval("{{{[T][C][a]}&{[S][C][zzz]}}|{[S][C][q]}}", book));
            // Title a matches, but the series zzz lacks b, so the and group fails.
            Assert.False(Eval("{{[T][C][a]}&{[S][C][b]}}", book));
            // The inner or is true through zzz, but the series lacks b, so the outer and fails.
            Assert.False(Eval("{{{[T][C][q]}|{[S][C][zzz]}}&{[S][C][b]}}", book));
            // without an outer pair of braces
            Assert.True(Eval("{[T][C][x]}|{[S][C][zzz]}", book));
            Assert.False(Eval("{[T][C][a]}&{[S][C][q]}", book));
        }

        private static void Marks()
        {
            // Mark 1 is the top mark, with prize mark 2 and non-prize mark 3 under it.
            Sql("INSERT INTO Sys_MarkInfo (MarkID, MarkName, SupMarkID, Levels, IsPrize) VALUES (1, '奖项', 0, 1, 0), (2, '茅盾文学奖', 1, 2, 1), (3, '畅销', 1, 2, 0)");
        }

        [Fact]
        public void TellsAMarksLevelAndRefusesToDeleteAMarkInUse()
        {
            Marks();
            BLL_MarkBaseInfo marks = new BLL_MarkBaseInfo();
            // The level is 0 before SupMarkID is set, 1 under parent 0 and 2 under mark 1, one
            // deeper than its parent.
            Assert.Equal(0, marks.GetNodelLevel());
            marks.MD.SupMarkID = 0;
            Assert.Equal(1, marks.GetNodelLevel());
            marks.MD.SupMarkID = 1;
            Assert.Equal(2, marks.GetNodelLevel());
            string msg;
            // Mark 1 can be deleted while none of its children is used; once mark 2 is used,
            // deletion is refused with the child message.
            Assert.True(marks.IsCanDeleteMark(1, out msg));
            Sql("INSERT INTO OB_AuthorMark VALUES (9, 2)");
            Assert.False(marks.IsCanDeleteMark(1, out msg));
            Assert.Equal("子级标签已被使用不能删除", msg);
            // With false only the mark itself is checked: used mark 2 is refused and unused mark 3
            // is allowed.
            Assert.False(marks.IsCanDeleteMark(2, out msg, false));
            Assert.True(marks.IsCanDeleteMark(3, out msg, false));
            // a mark without children is checked itself, with the current mark included too
            Assert.True(marks.IsCanDeleteMark(3, out msg));
            string summary, detail;
            new BLL_BookAuthorMark().Bat_AddMark("3", "5", MarkOf.图书, out summary, out detail);
            // After mark 3 is added to book 5 it is in use, and the message names the mark itself,
            // not a child.
            Assert.False(marks.IsCanDeleteMark(3, out msg));
            Assert.Equal("标签已被使用不能删除", msg);
        }

        [Fact]
        public void AddsMarksInBulkAndCountsThePrizeMarks()
        {
            Marks();
            BLL_BookAuthorMark bam = new BLL_BookAuthorMark();
            Assert.Equal(2, bam.GetSubMarkInfo(1).Rows.Count);
            string summary, detail;
            // Two marks on two books add four rows, and mark 2 on each book makes two prize marks.
            bam.Bat_AddMark("2,3", "5,6", MarkOf.图书, out summary, out detail);
            Assert.StartsWith("为选择的【2】条数据总共添加【4】条标签信息;\r\n其中有【2】条奖项标签", summary);
            Assert.Contains("为【6】添加了【2】条标签信息;\r\n其中有【1】条奖项标签;", detail);
            bam.Bat_AddMark("2,3", "5", MarkOf.图书, out summary, out detail);
            // Book 5 already has both marks, so repeating the add counts one book and adds
            // nothing.
            Assert.StartsWith("为选择的【1】条数据总共添加【0】条标签信息;\r\n具体", summary);
            bam.Bat_AddMark("3", "7", MarkOf.生产资料, out summary, out detail);
            // For 生产资料 the marks go to OB_ProductionMark instead of the book table.
            Assert.Equal(1L, Value("SELECT COUNT(*) FROM OB_ProductionMark WHERE ProductionID = 7 AND MarkID = 3"));
        }

        [Fact]
        public void SplitsAProductionNameIntoWords()
        {
            Assert.Equal("我 爱 北京 天安门", new BLL_ProductionInfo().Segmenter("我爱北京天安门"));
        }

        [Fact]
        public void ImportsPublishBrandsFromASpreadsheet()
        {
            Sql(@"INSERT INTO OB_PublishBrand VALUES (1, '读客'), (2, '果麦');
                INSERT INTO OB_BookInfo (BookID, ISBN, Price, Title, BrandID) VALUES (1, '9787302123453', 39.8, '甲', NULL), (2, '9787020008735', 25, '乙', 2)");
            XSSFWorkbook wb = new XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet();
            // Row one is book 1 with a hyphenated ISBN and a price with a unit; row two gives book
            // 2 a brand other than its own; row three has an unknown ISBN and an unknown brand;
            // row four has an unknown ISBN and a known brand.
            string[][] rows = { new[] { "ISBN", "定价", "书名", "出版品牌名称" }, new[] { "978-7-302-12345-3", "39.80元", "甲", "读客" },
                new[] { "9787020008735", "25", "乙", "读客" }, new[] { "9787544242455", "30", "丙", "无名" }, new[] { "9787111111115", "30", "丁", "果麦" } };
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < 4; c++)
                    (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue(rows[r][c]);
            string file = Path.Combine(Dir, "brand.xlsx");
            using (FileStream fs = File.Create(file))
                wb.Write(fs);
            BLL_PublishBrand brand = new BLL_PublishBrand();
            string last = null;
            // The callback keeps only the last message, the summary checked next.
            brand.AnalysePublishBrand(file, (i, n, msg, done) => last = msg);
            // Four data rows give four counts in all, so row three, with both faults, is counted
            // once, under the brand name.
            Assert.Equal("分析结果：可导入数[1],已对应数[0],已对应但不一致数[1],书目不存在数[1],定价异常数[0],出版品牌名称异常数[1]", last);
            Assert.Equal(new object[] { 0, 5, 2, 3 }, brand.DataResult.Rows.Cast<DataRow>().Select(r => r["CheckID"]));
            // Only the one importable row is written, giving book 1 BrandID 1.
            brand.ImportPublishBrand((i, n, msg, done) => last = msg);
            Assert.Equal("导入完成，入库条目数[1]", last);
            Assert.Equal(1, Value("SELECT BrandID FROM OB_BookInfo WHERE BookID = 1"));
        }

        [Fact]
        public void ChecksTrueIDs()
        {
            Sql("INSERT INTO OB_BookInfo (BookID) VALUES (1), (2), (3); INSERT INTO OB_BookBadID VALUES (3, 1)");
            BLL_KindDetect kd = new BLL_KindDetect();
            string ret;
            // Book 3 is listed as a bad ID with true ID 1; a true ID must exist and must not be a
            // bad ID, so 9 and 3 are refused.
            Assert.True(kd.CheckTrueIDIsValid(2, 1, out ret));
            Assert.False(kd.CheckTrueIDIsValid(2, 9, out ret));
            Assert.False(kd.CheckTrueIDIsValid(2, 3, out ret));
            // Book 1 is the true ID of bad ID 3, and the message names that bad ID.
            Assert.True(kd.CurBookIdIsTrueID(1, out ret));
            Assert.Equal("当前图书ID是错误ID 3 的真实ID", ret);
            Assert.False(kd.CurBookIdIsTrueID(2, out ret));
        }
    }
}
