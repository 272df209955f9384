/*
 * Drives the pre-entry import of supplier workbooks. BLL_ExcelPreAnalyze rewrites a workbook's
 * headers into a temporary .xls. BLL_DataPreEnter loads files into per-file FileDetailInfo
 * records, cleaning each cell by its field and applying the supplier's rules, and ImportData
 * writes the rows into PreEnter_Data. The constructor seeds fields, a length limit, replace and
 * delete rules, recommend levels, column mappings and author-role keywords shared by every test. A
 * file name carries the supplier id in its first part and the system id in its last (3A_20240105_9
 * gives SupId 3 and SysId 9).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using OBModel;
using PELTEZO.DataProcess;
using Xunit;

namespace PELTEZO.Tests
{
    public class DataPreEnterTests : TestDb
    {
        /// <summary>Supplier 3: the OB fields (书名 at most 8 bytes) and its rules.</summary>
        public DataPreEnterTests()
        {
            // A current user is set first, before any load or import runs.
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "录入员", "", ""));
            // IsOption 1 marks ISBN, 书名 and 定价 as the required fields; 书名 is capped at 8 bytes;
            // only supplier 3 strips 新版 and only supplier 4 strips 三; the SupId -1 rule filters
            // rows with at least 500 pages for supplier 3 as well.
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO Sys_FieldInfo (ID, FieldName_En, FieldName_Cn, field_type, IsOption) VALUES (1, 'ISBN', 'ISBN', '0', 1),
                    (2, 'Title', '书名', '0', 1), (3, 'Price', '定价', '2', 1), (4, 'CIP', 'CIP', '0', 0), (5, 'BookVersion', '版次', '0', 0),
                    (6, 'Pages', '页码', '1', 0), (7, 'WordNum', '字数', '2', 0), (8, 'PublishDate', '出版日期', '1', 0), (9, 'SeriesTitle', '丛书名', '0', 0),
                    (10, 'RecommendLevel', '推荐等级', '0', 0), (11, 'SerNo', '序号', '1', 0), (12, 'OriAuthor', '原始作者', '0', 0), (13, 'Memo', '备注', '0', 0);
                INSERT INTO PreEnter_FieldLen (ID, Field_Len) VALUES (2, 8);
                INSERT INTO PreEnter_StringReplace (fieldname_cn, SupId, ReplaceTypeID, old_string, Replace_string) VALUES ('书名', 3, 5, '新版', ''), ('书名', 4, 5, '三', '');
                INSERT INTO PreEnter_DeleteCondition (SupId, DelCondition) VALUES (-1, '([页码] 大于等于 500)');
                INSERT INTO PreEnter_RecommendLevel (SupId, RecommendLevelSrc, RecommendLevelID) VALUES (3, 'A', 1);
                INSERT INTO PreEnter_ExcelColSetting (IsAppend, SourceColName, StandardColName, StrAppend) VALUES (0, '题名', '书名', ''),
                    (1, 'Author', '原始作者', ';'), (1, '译者', '原始作者', '');
                INSERT INTO PreEnter_ExcelColRemove (SourceColName) VALUES ('内部编号');
                INSERT INTO BaseInfo_AuthorRoleKeywordMap (AuthorRoleID, KeywordName) VALUES (1, '著'), (9, '译');");
        }

        private static string[] R(params string[] cells) { return cells; }

        /// <summary>
        /// Joins one column's values in row order with bars, so an empty cell shows as nothing
        /// between two bars.
        /// </summary>
        private static string Cells(DataTable dt, string col)
        {
            return string.Join("|", dt.Rows.Cast<DataRow>().Select(r => r[col].ToString()));
        }

        [Theory]
        [InlineData("xls")]
        [InlineData("xlsx")]
        public void PreAnalysisRenamesMergesAndDropsColumnsIntoATempXls(string ext)
        {
            DataTable setting = new DataTable(), remove = new DataTable();
            setting.Columns.Add("IsAppend", typeof(bool)); setting.Columns.Add("SourceColName"); setting.Columns.Add("StandardColName"); setting.Columns.Add("StrAppend");
            // 题名 is renamed to 书名; Author and 译者 are appended into 原始作者, Author followed by a line
            // break (换行) and 译者 by nothing; 内部编号 is dropped.
            setting.Rows.Add(false, "题名", "书名", ""); setting.Rows.Add(true, "Author", "原始作者", "换行"); setting.Rows.Add(true, "译者", "原始作者", "");
            remove.Columns.Add("SourceColName"); remove.Rows.Add("内部编号");
            string file = Excel("list." + ext, R("题 名", "(ISBN)", "内部编号", "AUTHOR", "空列", "译者", "定价（元）"),
                R("三体", "9787536692930", "X1", "刘慈欣著", "", "", "23"), R("Hamlet", "9787100000000", "X2", "Shakespeare", "", "朱生豪译", "30"));

            // Header matching ignores the space in 题 名, the case of AUTHOR, the brackets round
            // ISBN and the （元） unit, and the all-empty 空列 column disappears, giving the header
            // 书名,ISBN,原始作者,定价.
            string temp = new BLL_ExcelPreAnalyze().PreAnalyzeExcelFile(file, setting, remove);

            // For both xls and xlsx input the output is the input path plus .temp.xls, written as
            // HSSF.
            Assert.Equal(file + ".temp.xls", temp);
            ISheet sheet;
            using (FileStream fs = File.OpenRead(temp))
                sheet = new HSSFWorkbook(fs).GetSheetAt(0);
            Func<int, string> row = r => string.Join(",", sheet.GetRow(r).Cells.Select(c => c.ToString()));
            Assert.Equal("书名,ISBN,原始作者,定价", row(0));
            Assert.Equal("三体,9787536692930,刘慈欣著\r\n,23", row(1));
            Assert.Equal("Hamlet,9787100000000,Shakespeare\r\n朱生豪译,30", row(2));
        }

        /// <summary>
        /// Hooks the optional collectors before LoadFiles: shown gets file name and ErrCode per
        /// analysed file, progress gets index/count; a null list passes no callback.
        /// </summary>
        private BLL_DataPreEnter Load(string file, List<string> shown = null, List<string> progress = null)
        {
            BLL_DataPreEnter bll = new BLL_DataPreEnter();
            if (shown != null)
                bll.ShowAnalyseResult += d => shown.Add(Path.GetFileName(d.FileName) + ":" + d.ErrCode);
            bll.LoadFiles(new List<string> { file }, progress == null ? (delOnProcessing)null : (f, count, i) => progress.Add(i + "/" + count));
            return bll;
        }

        [Fact]
        public void LoadCleansEachCellByItsFieldAndAppliesTheSuppliersRules()
        {
            var shown = new List<string>();
            var progress = new List<string>();
            string file = Excel("3A_20240105_9.xls", R("ISBN", "题名", "定价", "CIP", "版次", "页码", "字数", "出版日期", "丛书名", "推荐等级", "Author", "备注", "内部编号"),
                R("ISBN 7-5366-9293-X", "新版三体", "23.00", "I247.5", "第1版第2次", "300", "12.5", "2024年1月", "科幻世界", "A", "刘慈欣著", "\u00A0", "1"),
                R("", "", "", "", "", "", "", "", "", "", "", "", ""),
                R("9787100000001", "书", "10", "", "", "600", "", "", "", "", "", "", "2"));

            // The blank second row is skipped, and the 600-page row stays in the table but is
            // listed in FilterRows with index 2, since the blank row still counts.
            BLL_DataPreEnter bll = Load(file, shown, progress);

            var d = bll.filesDetail[file];
            Assert.Equal(0, d.ErrCode);
            Assert.Equal(3, d.SupId);
            Assert.Equal(9, d.SysId);
            Assert.Equal(new[] { "3A_20240105_9.xls:0" }, shown);
            // The last progress call reports 3 of 3 sheet rows, and the temporary .xls is deleted
            // after loading.
            Assert.Equal("3/3", progress.Last());
            Assert.False(File.Exists(file + ".temp.xls"));
            DataTable dt = d.Dt_ExcelDetail;
            Assert.Equal(2, dt.Rows.Count);
            // ISBN 7-5366-9293-X loses its prefix, hyphens and ISBN-10 check digit and gains 978,
            // giving the 12 digits 978753669293; a 13-digit ISBN is kept.
            Assert.Equal("978753669293|9787100000001", Cells(dt, "isbn"));
            // Supplier 3's rule strips 新版, but 三 stays in 三体 because that rule belongs to supplier
            // 4.
            Assert.Equal("三体|书", Cells(dt, "书名"));
            Assert.Equal("23|10", Cells(dt, "定价"));
            Assert.Equal("I247.5|", Cells(dt, "cip"));
            // 第1版第2次 becomes 1版2次, 2024年1月 becomes 202401 and 23.00 becomes 23.
            Assert.Equal("1版2次|", Cells(dt, "版次"));
            Assert.Equal("300|600", Cells(dt, "页码"));
            Assert.Equal("202401|", Cells(dt, "出版日期"));
            Assert.Equal("科幻世界|", Cells(dt, "丛书名"));
            Assert.Empty(d.ErrRows);
            var filtered = Assert.Single(d.FilterRows);
            Assert.Equal(2, filtered.RowIndex);
            // 备注 holds only a non-breaking space, so it is reported as an empty column.
            Assert.Equal(new[] { "备注" }, d.ColsEmpty.Select(h => h.Field_Cn));
            // Author maps to 原始作者, and loading adds the 著者 and AuthorRoleFlag columns; 内部编号 is
            // removed by PreEnter_ExcelColRemove, so it is not counted as undefined.
            Assert.True(dt.Columns.Contains("著者") && dt.Columns.Contains("AuthorRoleFlag"));
            Assert.Equal(0, d.UnDefineColCount);
        }

        [Fact]
        public void ChecksRefuseABadCellOfEachKind()
        {
            string[] header = { "ISBN", "书名", "定价", "版次", "页码", "字数", "出版日期", "丛书名", "推荐等级", "序号" };
            string[] good = { "9787536692930", "三体全集", "23", "第1版", "300", "12.5", "2024-01", "科幻", "A", "1" };
            string[] bad = { "12345", "三体全集珍藏", "1.234", "重印1版", "12.5", "1.2345", "2024-13", "三体全集", "Z", "x" };
            // Each bad row copies the good row and changes column c only, so sheet row c+1 must
            // report exactly error column c.
            var rows = new List<string[]> { header, good };
            for (int c = 0; c < bad.Length; c++)
            {
                string[] row = (string[])good.Clone();
                row[c] = bad[c];
                rows.Add(row);
            }
            string file = Excel("3_20240105_9.xls", rows.ToArray());

            var d = Load(file).filesDetail[file];

            // All eleven rows stay in the table; a bad cell keeps its text followed by the reason
            // in brackets.
            Assert.Equal(11, d.Dt_ExcelDetail.Rows.Count);
            Assert.Equal(Enumerable.Range(1, 10).Select(i => i + ":" + (i - 1)),
                d.ErrRows.Select(r => r.RowIndex + ":" + string.Join(",", r.ErrCols)));
            // 三体全集 fits the 8-byte 书名 limit while 三体全集珍藏 does not, so each Chinese character
            // counts two bytes; 丛书名 三体全集 is refused because it equals the title.
            Assert.Equal("12345(长度不正确)", d.Dt_ExcelDetail.Rows[1]["isbn"]);
            Assert.Equal("重印1版(格式错误)", d.Dt_ExcelDetail.Rows[4]["版次"]);
            Assert.Equal("Z(无匹配项)", d.Dt_ExcelDetail.Rows[9]["推荐等级"]);
            Assert.Equal(new[] { -4, -2, -3 }, d.Headers.Take(3).Select(h => h.ErrCodeDesc));
        }

        [Fact]
        public void AFileThatCannotBeMappedKeepsItsReasonAndLoadsNoRows()
        {
            // 用途 matches no field, so it counts as undefined and no rows load; the second file
            // lacks the required 定价 and gets ErrCode 1 with that reason.
            string unknown = Excel("3_20240105_9.xls", R("ISBN", "书名", "定价", "用途"), R("9787536692930", "三体", "23", "x"));
            string missing = Excel("3_20240106_11.xls", R("ISBN", "书名"), R("9787536692930", "三体"));

            var a = Load(unknown).filesDetail[unknown];
            var b = Load(missing).filesDetail[missing];

            Assert.Equal(1, a.UnDefineColCount);
            Assert.Equal(0, a.Dt_ExcelDetail.Rows.Count);
            Assert.Equal(1, b.ErrCode);
            Assert.Equal("缺少必备字段[定价]", b.ErrString);
        }

        [Fact]
        public void BlankRowsBlankHeadersAndJoinedDeleteRulesKeepEachCellInItsColumn()
        {
            // Supplier 5 adds a rule joining two tests with 并且; with the blank row between them
            // dropped, 书 directly follows 三体, and only the row with 字数 100 is filtered.
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO PreEnter_DeleteCondition (SupId, DelCondition) VALUES (5, '([字数] 大于 90) 并且 ([页码] 大于 900)')");
            string gap = Excel("5_20240105_9.xls", R("ISBN", "书名", "定价", "字数"), R("9787536692930", "三体", "23", "100"), R(),
                R("9787100000001", "书", "10", "12"));
            // The header cell of two spaces and its empty data cell must not shift 三体 and 23 out
            // of their own columns.
            string blank = Excel("3_20240105_9.xls", R("ISBN", "  ", "书名", "定价"), R("9787536692930", "", "三体", "23"));

            var d = Load(gap).filesDetail[gap];
            var bll = Load(blank);
            // LoadFromExcel reloads the same file into a fresh FileDetailInfo with no progress
            // callback.
            var b = new MD_DataPreEnter.FileDetailInfo(blank);
            bll.LoadFromExcel(b, null);

            Assert.Equal("三体|书", Cells(d.Dt_ExcelDetail, "书名"));
            Assert.Equal(0, Assert.Single(d.FilterRows).RowIndex);
            Assert.Empty(b.ErrRows);
            Assert.Equal("三体", b.Dt_ExcelDetail.Rows[0]["书名"]);
            // 定价 is stored as the double 23.0, not as text.
            Assert.Equal(23.0, b.Dt_ExcelDetail.Rows[0]["定价"]);
        }

        [Fact]
        public void PublicValueChecksGiveTheRightValues()
        {
            var bll = new BLL_DataPreEnter();
            var h = new MD_DataPreEnter.HeaderInfo("x");
            object v = null;
            // getDouble sets the value to 0 when parsing fails; getIntValue drops spaces and
            // accepts .0 but refuses 300.5; getWordNum allows three decimals but not four.
            Assert.True(bll.getDouble("12.5", ref v)); Assert.Equal(12.5, v);
            Assert.False(bll.getDouble("abc", ref v)); Assert.Equal(0, v);
            Assert.True(bll.getIntValue(" 3 00.0", h, ref v)); Assert.Equal(300, v);
            Assert.False(bll.getIntValue("300.5", h, ref v));
            Assert.True(bll.getWordNum("1.234", h, ref v)); Assert.Equal(1.234, v);
            Assert.False(bll.getWordNum("1.2345", h, ref v));
            // getBookSize folds full-width digits and refuses sizes in millimetres, which
            // getMeasurement converts from cm, 18.5 by 26 becoming 185mm×260mm.
            Assert.True(bll.getBookSize("１６开", h, ref v)); Assert.Equal("16开", v);
            Assert.False(bll.getBookSize("185mm×260mm", h, ref v));
            Assert.True(bll.getMeasurement("18.5cm x 26cm", ref v)); Assert.Equal("185mm×260mm", v);
            // Chinese numerals become digits when both 版 and 次 are present, 第3版 alone is kept, and
            // a refused value gets the (格式错误) mark.
            Assert.True(bll.getBookVersion("第一版第二次", h, ref v)); Assert.Equal("1版2次", v);
            Assert.True(bll.getBookVersion("第3版", h, ref v)); Assert.Equal("第3版", v);
            Assert.False(bll.getBookVersion("1版2次印", h, ref v)); Assert.Equal("1版2次印(格式错误)", v);
        }

        [Fact]
        public void ImportSubmitsEachFileSplitsAuthorsAndBacksItUp()
        {
            string ok = Excel("3_20240105_9.xls", R("ISBN", "书名", "定价", "原始作者"), R("9787536692930", "三体", "23", "刘慈欣著;李四译"), R("9787100000001", "书", "10", ""));
            var states = new List<string>();
            var bll = new BLL_DataPreEnter();
            bll.dataEnterState += (f, s) => states.Add(Path.GetFileName(f) + ":" + s);
            var files = new List<string> { ok };
            bll.LoadFiles(files, null);

            Assert.True(bll.ImportData(files, true));

            Assert.Equal(new[] { "3_20240105_9.xls:入库成功" }, states);
            // 原始作者 is split on the semicolon, and the keywords 著 and 译 pick Writer and Translator
            // and are removed from the names.
            Assert.Equal("Writer:刘慈欣 | Translator:李四 | AuthorRoleFlag:0",
                Rows("SELECT FieldName_En || ':' || Value FROM PreEnter_Data WHERE sysId = 9 AND RowNo = 0 AND FieldName_En IN ('Writer', 'Translator', 'AuthorRoleFlag') ORDER BY rowid"));
            // Values are stored by lower-case English field name, one entry per field per RowNo.
            Assert.Equal("9787100000001,书,10", Rows("SELECT group_concat(Value) FROM PreEnter_Data WHERE RowNo = 1 AND FieldName_En IN ('isbn', 'title', 'price')"));
            // After a successful import the source file no longer exists and a copy sits in DataBk
            // under the application base directory.
            Assert.False(File.Exists(ok));
            string backup = AppDomain.CurrentDomain.BaseDirectory + @"DataBk\3_20240105_9.xls";
            Assert.True(File.Exists(backup));
            File.Delete(backup);
        }
    }
}
