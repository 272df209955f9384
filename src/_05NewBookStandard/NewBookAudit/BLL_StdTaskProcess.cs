/*
 * Checks book records for a standardization audit in two passes. AutoStandard walks each source
 * row and collects proposed field corrections (book, field label, old and new value) into a reused
 * result table. AutoUpdate writes one accepted proposal back through UpDate. CalcDataRowQuestion
 * adds RowQuestion and ToSubmitQuestion columns and fills them with problem messages that
 * GetQuestionInfo builds from the question list loaded by the constructor. The
 * GetTableByQuestionConditon overloads then filter rows on those columns, so they depend on
 * CalcDataRowQuestion having run first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using CommonLib;
using OBModel._05NewBookStandard.NewBookAudit;
using PELTEZO.Common;
using OBDAL._05NewBookStandard.NewBookAudit;

namespace PELTEZO._05NewBookStandard.NewBookAudit
{
    public class BLL_StdTaskProcess : BLL_OB<MD_StdTaskProcess, DAL_StdTaskProcess>
    {
        /// <summary>
        /// Result table of AutoStandard. It is created on the first call and only cleared on later
        /// calls, so every call returns this same instance, and a caller still holding an earlier
        /// result sees its rows removed by the next call.
        /// </summary>
        private DataTable DT_Auto;

        /// <summary>
        /// Loads the question list at construction, so each new instance performs that data read
        /// and GetQuestionInfo can resolve IDs right away.
        /// </summary>
        public BLL_StdTaskProcess()
        {
            InitLstBookQuestion();
        }

        private MD_StdTaskProcess MdTask = new MD_StdTaskProcess();
        public MD_StdTaskProcess mdTask
        {
            get { return MdTask; }
            set { MdTask = value; }
        }

        #region 自动加工

        /// <summary>
        /// Builds one output row per changed field without touching the source table. Each proposal
        /// repeats the book's BookID, ISBN, Price and Title so it can be identified. FieldName
        /// holds the display label that AutoUpdate later maps back to a column. A field is proposed
        /// only when its formatted value differs from the stored one, so a row already in standard
        /// form adds nothing.
        /// </summary>
        public DataTable AutoStandard(DataTable src)
        {
            // The column layout is fixed on first use; later calls only empty the rows and keep
            // the schema that Add_DT_Auto_Row writes into.
            if (DT_Auto == null)
            {
                DT_Auto = new DataTable();
                DT_Auto.Columns.Add("BookID", typeof(int));
                DT_Auto.Columns.Add("ISBN", typeof(string));
                DT_Auto.Columns.Add("Price", typeof(Double));
                DT_Auto.Columns.Add("Title", typeof(string));
                DT_Auto.Columns.Add("FieldName", typeof(string));
                DT_Auto.Columns.Add("OldValue", typeof(string));
                DT_Auto.Columns.Add("NewValue", typeof(string));
            }
            else
            {
                DT_Auto.Rows.Clear();
            }

            // Null or empty input yields the emptied result table rather than null, so callers can
            // bind the result without a null check.
            if (src == null || src.Rows.Count == 0)
            {
                return DT_Auto;
            }

            foreach (DataRow dr  in src.Rows)
            {
                // BookID is read outside the try block. A value that cannot be converted throws
                // out of the whole method, while every later failure for this row is only logged.
                int bookid = Convert.ToInt32(dr["BookID"]);
                // Errors are caught per row, so one bad record does not stop the batch; proposals
                // already added for that book before the failure stay in the result.
                try
                {
                    string oldTitle = dr["Title"].ToString();
                    string kind = dr["Kind"].ToString().ToUpper().Trim();
                    // Title and series-title rules are skipped for kinds that start with G or V
                    // after upper-casing and trimming; the edition, binding and remaining rules
                    // still run for them.
                    if (!kind.StartsWith("G") && !kind.StartsWith("V"))
                    {
                        #region 书名、副书名、丛书名

                        #region 书名 去掉尾部所有不允许出现的符号(包括书名号)
                        string tmpSeriesTitle = "";
                        // FormatTitle returns the cleaned title and, through the ref argument, any
                        // series title it pulled out of the title text; that extracted value
                        // drives the series-title rules below.
                        string newTitle = CommonLib.BookCommonProcess.FormatTitle(oldTitle, ref tmpSeriesTitle);
                        if (dr["Title"].ToString() != newTitle)
                        {
                            Add_DT_Auto_Row(dr, "书名", oldTitle, newTitle);
                        }
                        #endregion

                        #region 丛书名假如丛书名为空，尽力从书名中提取
                        string srcSeriesTitle = GetDataRowValue(dr, "SeriesTitle");
                        tmpSeriesTitle = CommonLib.BookCommonProcess.FormatSeriesTitle(tmpSeriesTitle);
                        // When nothing was extracted from the title, the stored series title is
                        // only reformatted; when something was extracted, it is compared with the
                        // stored value as below.
                        if (!string.IsNullOrEmpty(tmpSeriesTitle))
                        {
                            // An empty stored series title simply takes the extracted one.
                            if (string.IsNullOrEmpty(srcSeriesTitle))
                            {
                                Add_DT_Auto_Row(dr, "丛书名", srcSeriesTitle, tmpSeriesTitle);
                            }
                            else
                            {
                                // Comparisons ignore symbols. If the extracted series title
                                // contains the stored one, the extracted form replaces it: stored
                                // 'Classics' against extracted 'World Classics' proposes 'World
                                // Classics'. If the stored one contains the extracted one, nothing
                                // is proposed.
                                if (StringUtil.RemoveAllSymbol(tmpSeriesTitle).IndexOf(StringUtil.RemoveAllSymbol(srcSeriesTitle)) > -1)
                                {
                                    Add_DT_Auto_Row(dr, "丛书名", srcSeriesTitle, tmpSeriesTitle);
                                }
                                else if (StringUtil.RemoveAllSymbol(tmpSeriesTitle).IndexOf(StringUtil.RemoveAllSymbol(srcSeriesTitle)) < 0
                                    && StringUtil.RemoveAllSymbol(srcSeriesTitle).IndexOf(StringUtil.RemoveAllSymbol(tmpSeriesTitle)) < 0)
                                {
                                    // Neither contains the other, so both are kept, with the
                                    // formatted stored value first and a period between them.
                                    // Stored 'Poetry' with extracted 'Modern Library' gives
                                    // 'Poetry.Modern Library' when formatting leaves both
                                    // unchanged.
                                    Add_DT_Auto_Row(dr, "丛书名", srcSeriesTitle, CommonLib.BookCommonProcess.FormatSeriesTitle(srcSeriesTitle) + "." + tmpSeriesTitle);
                                }
                            }
                        }
                        else
                        {
                            // Without an extracted value, the stored series title is proposed
                            // again only if reformatting changes its text.
                            string newSeriesTitle = CommonLib.BookCommonProcess.FormatSeriesTitle(srcSeriesTitle);
                            if (srcSeriesTitle != newSeriesTitle)
                            {
                                Add_DT_Auto_Row(dr, "丛书名", srcSeriesTitle, newSeriesTitle);
                            }
                        }
                        #endregion 

                        #endregion 书名、副书名、丛书名
                    }

                    #region 版次

                    string srcBookVersion = GetDataRowValue(dr, "BookVersion");
                    // An edition already written as digits, the edition character, digits and the
                    // printing character is left alone. Any other value is replaced by an edition
                    // string derived from oldTitle, the title as stored; an empty derivation
                    // proposes nothing.
                    if (!Regex.IsMatch(srcBookVersion, @"\d+版\d+次"))
                    {
                        string bv = CommonLib.BookCommonProcess.formatBookVersionInTitle(oldTitle);
                        if (srcBookVersion != bv && !string.IsNullOrEmpty(bv))
                        {
                            Add_DT_Auto_Row(dr, "版次", srcBookVersion, bv);
                        }
                    }

                    #endregion 版次

                    #region 装帧信息
                    // Hardcover markers are looked for in the stored title in three spellings: the
                    // plain word, and its short form in half-width and in full-width parentheses.
                    if (oldTitle.IndexOf("精装") > -1 || oldTitle.IndexOf("(精)") > -1 || oldTitle.IndexOf("（精）") > -1)
                    {
                        string bindingID = GetDataRowValue(dr, "BookBindingID");
                        // Only a binding ID from this fixed list, or 0, is proposed to become 1;
                        // any other stored ID is kept even when the title marks the book as
                        // hardcover.
                        if (bindingID == "13" || bindingID == "15" || bindingID == "16" || bindingID == "17" || bindingID == "18" || bindingID == "21" || bindingID == "22" || bindingID == "23"
                            || bindingID == "27" || bindingID == "49" || bindingID == "50" || bindingID == "51"|| bindingID == "52" || bindingID == "0")
                        {
                            Add_DT_Auto_Row(dr, "装帧ID", bindingID, "1");
                        }
                    }
                    #endregion

                    #region 外文书名

                    string srcTitle_E = GetDataRowValue(dr, "Title_E");
                    // A foreign-language title that contains Chinese characters is proposed to be
                    // cleared, so its new value is empty.
                    if (!string.IsNullOrEmpty(srcTitle_E) && StringUtil.CheckContainChineseCharactor(srcTitle_E))
                    {
                        Add_DT_Auto_Row(dr, "书名(英文)", srcTitle_E, "");
                    }
                    #endregion
                    #region 编辑
                    string srcEditor = GetDataRowValue(dr,"Editor");
                    // Both editor fields pass through the same name formatter and are proposed
                    // only when the formatted text differs from the stored one.
                    string newEditor = CommonLib.BookCommonProcess.FormatTwoCharChineseName(srcEditor);
                    if (srcEditor != newEditor)
                    {
                        Add_DT_Auto_Row(dr, "责任编辑", srcEditor, newEditor);
                    }
                    string srcPlanningEditor = GetDataRowValue(dr, "PlanningEditor");
                    string newPlanningEditor = CommonLib.BookCommonProcess.FormatTwoCharChineseName(srcPlanningEditor);
                    if (srcPlanningEditor != newPlanningEditor)
                    {
                        Add_DT_Auto_Row(dr, "策划编辑", srcPlanningEditor, newPlanningEditor);
                    }
                    #endregion
                    #region 销售类别
                    string kindSale = GetDataRowValue(dr, "KindSale");
                    // A suggested shelf category of one or two letters followed by one to three
                    // digits, such as 'ab12' after lower-casing, is proposed to be cleared.
                    if(Regex.IsMatch(kindSale.ToLower(), @"^[a-z]{1,2}\d{1,3}$", RegexOptions.Singleline))
                    {
                        Add_DT_Auto_Row(dr, "建议上架类别", kindSale, "");
                    }
                    #endregion
                    #region 主题词
                    string tw = GetDataRowValue(dr, "ThemeWord");
                    // The theme word is reformatted and proposed only when its text changes.
                    string tw_new = CommonLib.BookCommonProcess.FormatThemeWord(tw);
                    if (tw != tw_new)
                    {
                        Add_DT_Auto_Row(dr, "主题词", tw, tw_new);
                    }
                    #endregion
                }
                catch (Exception ex)
                {
                    // The failure is written to trace output with the book ID, and the loop
                    // continues with the next source row.
                    Trace.WriteLine("BookID[" + bookid.ToString() + "] AutoStandard Error:" + ex.Message);
                }
            }

            return DT_Auto;
        }

        private void Add_DT_Auto_Row(DataRow dr, string FieldName, string OldValue, string NewValue)
        {
            DataRow newDr = DT_Auto.NewRow();
            newDr["BookID"] = Convert.ToInt32(dr["BookID"]);
            newDr["ISBN"] = dr["ISBN"].ToString();
            newDr["Price"] = Convert.ToDouble(dr["Price"]);
            newDr["Title"] = dr["Title"].ToString();
            newDr["FieldName"] = FieldName;
            newDr["OldValue"] = OldValue;
            newDr["NewValue"] = NewValue;
            DT_Auto.Rows.Add(newDr);
        }

        /// <summary>
        /// Applies one accepted proposal. The label must be one that AutoStandard writes into
        /// FieldName; it is mapped to its database column name, and MD is then filled and passed to
        /// UpDate with command type 15.
        /// </summary>
        public void AutoUpdate(int BookID, string FieldName, string NewValue)
        {
            MD.bookId = BookID;
            if (FieldName == "书名")
            {
                MD.FieldName = "Title";
            }
            else if (FieldName == "丛书名")
            {
                MD.FieldName = "SeriesTitle";
            }
            else if (FieldName == "装帧ID")
            {
                MD.FieldName = "BookBindingID";
            }
            else if (FieldName == "版次")
            {
                MD.FieldName = "BookVersion";
            }
            else if (FieldName == "书名(英文)")
            {
                MD.FieldName = "Title_E";
            }
            else if (FieldName == "责任编辑")
            {
                MD.FieldName = "Editor";
            }
            else if (FieldName == "策划编辑")
            {
                MD.FieldName = "PlanningEditor";
            }
            else if (FieldName == "建议上架类别")
            {
                MD.FieldName = "KindSale";
            }
            else if (FieldName == "主题词")
            {
                MD.FieldName = "ThemeWord";
            }

            // The new value is wrapped in single quotes with each embedded quote doubled, so
            // O'Neil becomes 'O''Neil'. NewValue must not be null, since Replace is called on it.
            MD.NewValue = "'" + NewValue.Replace("'", "''") + "'";

            MD.CmdType = 15;

            UpDate(MD);

        }

        /// <summary>
        /// Reads a column as trimmed text and maps DBNull to an empty string, so callers compare
        /// against "" instead of checking for nulls. The column must exist in the row's table; an
        /// unknown name throws ArgumentException from the DataRow indexer.
        /// </summary>
        private string GetDataRowValue(DataRow dr, string FieldName)
        {
            if (dr[FieldName] == DBNull.Value)
            {
                return "";
            }

            return dr[FieldName].ToString().Trim();
        }

        #endregion 自动加工
        
        #region 问题登记

        /// <summary>
        /// Returns, in a new table with the source schema, the rows whose RowQuestion text contains
        /// any of the given question strings. Rows are scanned once per question, so a row that
        /// matches two questions is imported twice. An empty list returns the source table itself,
        /// not a copy. The RowQuestion column must exist, which CalcDataRowQuestion ensures.
        /// </summary>
        public DataTable GetTableByQuestionConditon(DataTable dtSrc, List<string> lstQuestion)
        {
            if (lstQuestion.Count == 0)
            {
                return dtSrc;
            }

            DataTable dt = dtSrc.Clone();
            foreach (string question in lstQuestion)
            {
                foreach (DataRow dr in dtSrc.Select("RowQuestion<>''"))
                {
                    if (dr["RowQuestion"].ToString().IndexOf(question) > -1)
                    {
                        dt.ImportRow(dr);
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Splits rows on ToSubmitQuestion: true keeps rows with at least one submittable question,
        /// and false keeps rows with none. The result is a new table with the source schema, and
        /// the column must already exist.
        /// </summary>
        public DataTable GetTableByQuestionConditon(DataTable dtSrc,bool haveQuestion)
        {
            DataTable dt = dtSrc.Clone();
            foreach (DataRow dr in dtSrc.Select(haveQuestion ? "ToSubmitQuestion<>''" : "ToSubmitQuestion=''"))
            {
                dt.ImportRow(dr);
            }
            return dt;
        }

        /// <summary>
        /// Annotates each row in place and returns the same table. RowQuestion collects every
        /// problem message, each normally ending in a semicolon, and ToSubmitQuestion then keeps
        /// those marked for automatic feedback. Checks run in a fixed order, so the message order
        /// is stable. Numeric fields are converted with no catch here, so a non-numeric WordNum,
        /// Pages, Sheet, Weight or PublishDate throws out of the whole call.
        /// </summary>
        public DataTable CalcDataRowQuestion(DataTable dtSrc)
        {
            // Command type 16 loads the lookup tables used below. Tables 0, 1 and 2 are matched on
            // a Kind column to exempt kinds from the word-count, page and size checks, and table 3
            // supplies BookSizeValue for each BookSizeID.
            MD.CmdType = 16;
            DataSet ds = GetDataSet(MD);
            // Columns are added only when missing, so the method can run again on the same table;
            // each row's values are reset to empty before its checks.
            if (!dtSrc.Columns.Contains("RowQuestion"))
            {
                dtSrc.Columns.Add("RowQuestion", typeof(string));
            }
            if (!dtSrc.Columns.Contains("ToSubmitQuestion"))
            {
                dtSrc.Columns.Add("ToSubmitQuestion", typeof(string));
            }

            foreach (DataRow dr in dtSrc.Rows)
            {
                dr["RowQuestion"] = "";
                dr["ToSubmitQuestion"] = "";
                string content_abstract = GetDataRowValue(dr, "Abstract");
                //1.内容简介显示不全问题
                if (!string.IsNullOrEmpty(content_abstract.Replace("\r", "").Replace("\n", "").Replace("\t", "")))
                {
                    //1.1内容简介显示不全
                    if (content_abstract.StartsWith(",") || content_abstract.StartsWith("，")
                        || content_abstract.StartsWith("、")
                        || (!content_abstract.EndsWith("。") && !content_abstract.EndsWith(".") && !content_abstract.EndsWith("……")
                            && !content_abstract.EndsWith("！") && !content_abstract.EndsWith("？") && !content_abstract.EndsWith("”")
                            && !content_abstract.EndsWith("!") && !content_abstract.EndsWith("?") && !content_abstract.EndsWith("\"")))
                    {
                        // Flags an abstract that starts with a comma or enumeration mark, or that
                        // ends with none of the listed sentence-ending marks. An abstract made
                        // only of line breaks and tabs is skipped.
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(1, true);
                    }
                }

                //内容简介重复书名
                string title = GetDataRowValue(dr, "Title");
                // Whenever an abstract exists, exactly one of three messages is added. The first
                // case is the symbol-free title, without its parenthesized text, found whole in
                // the abstract; the second is a shared run of at least three characters; the third
                // is neither. An empty title always takes the first case, because IndexOf of an
                // empty string returns 0.
                if (!string.IsNullOrEmpty(content_abstract))
                {
                    string t_title = StringUtil.RemoveAllSymbol(StringUtil.RemoveStringInParentheses(title));
                    string t_abs = StringUtil.RemoveAllSymbol(content_abstract);
                    if (t_abs.IndexOf(t_title) >= 0)//相同
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(101, true);
                    }
                    else if (StringUtil.CatchLongestTheSameString(t_title, t_abs).Length >= 3)//最长相同3位以上
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(120, true);
                    }
                    else
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(109, true);
                    }
                }

                //2.内容简介重复提取错误
                if (StringUtil.CheckContainString(content_abstract, new string[] { "编辑推荐", "亮点卖点", "卖点一", "目录", "前言", "编写说明", "写在前面的话", "精彩书摘", "作者介绍", "作者简介"
                                                                            , "译者简介", "ISBN", "书号", "基本信息" }))
                {
                    // Each content field is scanned for section headings that belong to other
                    // fields, since a hit suggests text was extracted into the wrong field. The
                    // heading lists differ per field, and each leaves out that field's own
                    // heading.
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(110, true);
                }
                //编辑推荐
                string content_editorRecommendation = GetDataRowValue(dr, "Recommendation");
                if (StringUtil.CheckContainString(content_editorRecommendation, new string[] { "内容简介", "目录", "前言", "编写说明", "写在前面的话", "精彩书摘", "作者介绍", "作者简介"
                                                                            , "译者简介", "ISBN", "书号", "基本信息" }))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(111, true);
                }
                //目录
                string content_catalog = GetDataRowValue(dr, "Catalogue");
                if (StringUtil.CheckContainString(content_catalog, new string[] { "内容简介", "编辑推荐", "亮点卖点", "卖点一", "精彩书摘", "作者介绍", "作者简介"
                                                                            , "译者简介", "ISBN", "书号", "基本信息" }))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(112, true);
                }

                string content_sample = GetDataRowValue(dr, "Chapter");//试读章节
                if (StringUtil.CheckContainString(content_sample, new string[] { "内容简介", "编辑推荐", "亮点卖点", "卖点一", "目录", "作者介绍", "作者简介"
                                                                            , "译者简介", "ISBN", "书号", "基本信息" }))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(113, true);
                }
                //3.  简介等与目录等内容重复
                string content_authors = GetDataRowValue(dr, "AuthorIntroduction");
                string retChkStr = "";
                // The five content fields are compared with their symbols removed. When the helper
                // reports duplicated text, retChkStr holds that text, and every field equal to it
                // is named in the message.
                if (StringUtil.CheckContainTheSameString(new string[] { StringUtil.RemoveAllSymbol(content_abstract), StringUtil.RemoveAllSymbol(content_editorRecommendation),
                                                                    StringUtil.RemoveAllSymbol(content_catalog), StringUtil.RemoveAllSymbol(content_sample),StringUtil.RemoveAllSymbol(content_authors)}, ref retChkStr, false))
                {
                    // This message is requested without a trailing semicolon because the
                    // parenthesized field list follows it. The last comma is trimmed, which gives
                    // a form like message(内容简介,目录);.
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(2, false) + "(";
                    if (StringUtil.RemoveAllSymbol(content_abstract) == retChkStr)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + "内容简介,";
                    }
                    if (StringUtil.RemoveAllSymbol(content_editorRecommendation) == retChkStr)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + "出版社推荐语,";
                    }
                    if (StringUtil.RemoveAllSymbol(content_catalog) == retChkStr)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + "目录,";
                    }
                    if (StringUtil.RemoveAllSymbol(content_sample) == retChkStr)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + "试读章节,";
                    }
                    if (StringUtil.RemoveAllSymbol(content_authors) == retChkStr)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + "作者简介,";
                    }
                    dr["RowQuestion"] = dr["RowQuestion"].ToString().TrimEnd(new char[] { ',' }) + ");";
                }
                //作者简介
                if (StringUtil.CheckContainString(content_authors, new string[] { "内容简介", "编辑推荐", "亮点卖点", "卖点一", "目录", "前言", "编写说明", "写在前面的话", "精彩书摘",
                                                                            "ISBN", "书号", "基本信息" }))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(114, true);
                }
                //3.  作者确认
                List<string> authorlst = GetAllAuthors(dr);
                if (authorlst.Count > 0 && !string.IsNullOrEmpty(content_authors))
                {
                    string t_content_authors = StringUtil.RemoveAllSymbol(content_authors).Replace(" ", "").Replace("　", "");
                    int authorCount = 0;
                    string authorTemp = "";
                    foreach (string author in authorlst)
                    {
                        // Square, lenticular and full-width brackets are unified to ASCII
                        // parentheses, so a bracketed prefix is removed in one form before symbols
                        // and spaces are stripped.
                        authorTemp = StringUtil.ReplaceString(author, new string[] { "[", "【", "（" }, "(");
                        authorTemp = StringUtil.ReplaceString(authorTemp, new string[] { "]", "】", "）" }, ")");
                        authorTemp = StringUtil.RemoveAllSymbol(StringUtil.RemoveStringInParentheses(authorTemp));
                        if (t_content_authors.IndexOf(authorTemp.Replace(" ", "").Replace("　", "")) > -1)
                        {
                            authorCount++;
                        }
                    }

                    // The outcome depends on the count: no creator found, the single creator
                    // found, all creators found, or only some found. Duplicate entries in the
                    // creator list each count, so a name listed twice counts twice.
                    if (authorCount == 0)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(3, true);
                    }
                    else if (authorlst.Count == 1)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(102, true);
                    }
                    else if (authorlst.Count == authorCount)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(103, true);
                    }
                    else
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(104, true);
                    }
                }

                //4. 国籍标注检查
                string[] ChaoDai = new string[] { "[上古]", "[先秦]", "[夏]", "[商]", "[周]", "[春秋]", "[战国]", "[秦]", "[汉]", "[三国]", "[晋]", "[南北朝]", "[隋]", "[唐]", "[五代十国]", "[宋]", "[元]", "[明]", "[清]", "[民国]" };
                // ChaoDai holds bracketed period names; a name that carries one is treated
                // differently from other bracketed or dotted names below.
                string Writer = GetDataRowValue(dr, "Writer");
                string BookEditor = GetDataRowValue(dr, "BookEditor");
                string ChiefEditor = GetDataRowValue(dr, "ChiefEditor");
                // Only the first non-empty value among Writer, BookEditor and ChiefEditor is
                // checked. With Translator equal to '--', a name that starts with '[' or contains
                // '·' and has no period tag is flagged, so '[美]Smith' raises it. With any other
                // Translator value, including empty, the name is flagged when it has a period tag
                // or has neither a leading '[' nor a '·', so plain 'Smith' raises it.
                if (GetDataRowValue(dr, "Translator") == "--")
                {
                    if (Writer != "")
                    {
                        if (!StringUtil.CheckContainString(Writer, ChaoDai) && (Writer.StartsWith("[") || Writer.IndexOf('·') > -1))
                        {
                            dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(105, true);
                        }
                    }
                    else if (BookEditor != "")
                    {
                        if (!StringUtil.CheckContainString(BookEditor, ChaoDai) && (BookEditor.StartsWith("[") || BookEditor.IndexOf('·') > -1))
                        {
                            dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(105, true);
                        }
                    }
                    else if (ChiefEditor != "" && !StringUtil.CheckContainString(ChiefEditor, ChaoDai) && (ChiefEditor.StartsWith("[") || ChiefEditor.IndexOf('·') > -1))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(105, true);
                    }
                }
                else if (Writer != "")
                {
                    if (StringUtil.CheckContainString(Writer, ChaoDai) || (Writer.IndexOf('·') < 0 && !Writer.StartsWith("[")))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(106, true);
                    }
                }
                else if (BookEditor != "")
                {
                    if (StringUtil.CheckContainString(BookEditor, ChaoDai) || (BookEditor.IndexOf('·') < 0 && !BookEditor.StartsWith("[")))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(106, true);
                    }
                }
                else if (ChiefEditor != "")
                {
                    if (StringUtil.CheckContainString(ChiefEditor, ChaoDai) || (ChiefEditor.IndexOf('·') < 0 && !ChiefEditor.StartsWith("[")))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(106, true);
                    }
                }

                //5.! 作品、授权、翻译、编者、摄影、插图、配画、木刻、版画、画派、著作 判断
                if (CheckeAuthorRoleError(dr, 1))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(107, true);
                }

                //5.! 作品、授权、翻译、编者、摄影、插图、配画、木刻、版画、画派、著作 判断
                if (CheckeAuthorRoleError(dr, 2))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(108, true);
                }

                #region 字数问题
                string WordNum = GetDataRowValue(dr, "WordNum");
                string Pages = GetDataRowValue(dr, "Pages");
                string Kind = GetDataRowValue(dr, "Kind");
                if (WordNum != "" && WordNum != "0")
                {
                    // Word count is flagged outright when it ends in 000, reaches 10000, or is at
                    // most 10 for a kind not in lookup table 0. Otherwise, if a page count exists,
                    // the ratio of words to pages is checked. 300 over 50 gives 6, at or above 5,
                    // and is flagged. 20 over 200 gives 0.1, at or below 0.2, and is flagged
                    // unless the kind is exempt.
                    if ((WordNum.EndsWith("000") || (Convert.ToDouble(WordNum) >= 10000) || (Convert.ToDouble(WordNum) <= 10 && !CheckKindInTable(Kind, ds.Tables[0]))))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(115, true);
                    }
                    else if (Pages != "" && Pages != "0")
                    {
                        if ((Convert.ToDouble(WordNum) / Convert.ToDouble(Pages)) >= 5)
                        {
                            dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(4, true);
                        }
                        else if ((Convert.ToDouble(WordNum) / Convert.ToDouble(Pages)) <= 0.2 && !CheckKindInTable(Kind, ds.Tables[0]))
                        {
                            dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(4, true);
                        }
                    }
                }
                // Independent of the checks above, identical word-count and page-count strings are
                // flagged; the comparison is textual, so '200' and '200.0' do not match.
                if (WordNum != "" && WordNum != "0" && WordNum == Pages)
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(5, true);
                }
                #endregion

                #region 页数问题
                if (Pages != "" && Pages != "0")
                {
                    // Pages ending in 000, at least 1000, or at most 20 for a kind not in lookup
                    // table 1 are flagged. Pages must be a whole number here, because
                    // Convert.ToInt32 rejects '12.5'.
                    if (Pages.EndsWith("000") || (Convert.ToInt32(Pages) >= 1000) || (Convert.ToInt32(Pages) <= 20 && !CheckKindInTable(Kind, ds.Tables[1])))
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(116, true);
                    }
                }
                #endregion

                #region 开本问题
                string BookSizeID = GetDataRowValue(dr, "BookSizeID");

                // Size IDs in this list are flagged unless the kind appears in lookup table 2.
                // BookSizeID is compared as trimmed text, so '01' does not match '1'.
                string[] lowInfoBookSize = "1,2,3,4,5,6,7,8,65,66,67,68,69,70,71,72,128,129,130,131,132,133,134,135,60,124,187".Split(',');
                if (lowInfoBookSize.Contains(BookSizeID) && !CheckKindInTable(Kind, ds.Tables[2]))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(117, true);
                }

                string Sheet = GetDataRowValue(dr, "Sheet");
                // Requiring Sheet, Pages and BookSizeID to be present and non-zero also keeps the
                // division by Sheet below away from zero.
                if (Sheet != "" && Sheet != "0" && Pages != "" && Pages != "0" && BookSizeID != "" && BookSizeID != "0")
                {
                    DataRow[] drs = ds.Tables[3].Select("BookSizeID=" + BookSizeID);
                    // Needs exactly one size row with a non-zero BookSizeValue. The expected sheet
                    // count is Pages divided by BookSizeValue, and a relative gap of 20% or more
                    // from Sheet is flagged. For 320 pages at value 16 the expected count is 20:
                    // Sheet 25 gives |20-25|/25 = 0.2 and is flagged, while Sheet 21 gives about
                    // 0.05 and passes.
                    if (drs.Length == 1 && Convert.ToDouble(drs[0]["BookSizeValue"]) != 0)
                    {
                        if (Math.Abs(Convert.ToDouble(Pages) / Convert.ToDouble(drs[0]["BookSizeValue"]) - Convert.ToDouble(Sheet)) / Convert.ToDouble(Sheet) >= 0.2)
                        {
                            dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(6, true);
                        }
                    }
                }
                #endregion

                #region 重量问题
                string Weight = GetDataRowValue(dr, "Weight");
                if (Weight != "" && Weight != "0")
                {
                    // Weights of 10 or less and any value with a decimal point are flagged, so
                    // both '8' and '350.5' raise the message.
                    if (Convert.ToDouble(Weight) <= 10 || Weight.IndexOf('.') > -1)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(118, true);
                    }
                }
                #endregion

                #region 尺寸问题
                string Measurement = GetDataRowValue(dr, "Measurement");
                if (Measurement != "")
                {
                    // Dimensions must split on '*' into non-empty, non-zero parts. Each bad part
                    // adds the message again, so '185*0*0' adds it twice.
                    if (Measurement.IndexOf('*') < 0)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(119, true);
                    }
                    else
                    {
                        foreach (string size in Measurement.Split('*'))
                        {
                            if (string.IsNullOrEmpty(size.Trim()) || size.Trim() == "0")
                            {
                                dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(119, true);
                            }
                        }
                    }
                }
                #endregion
                #region 出版日期问题
                string PublishDate = GetDataRowValue(dr, "PublishDate");
                if (PublishDate != "" && PublishDate != "0")
                {
                    bool dateValid = false;
                    // A valid date is a yyyyMM number greater than 194901 and earlier than the
                    // month six months from now. The value 194901 itself, a later month, or a
                    // longer value such as yyyyMMdd is flagged.
                    if (Convert.ToInt32(PublishDate) > 194901)
                    {
                        int t_PublishDate = Convert.ToInt32(PublishDate);
                        DateTime dt1 = DateTime.Now;
                        dt1=dt1.AddMonths(6);
                        dateValid = t_PublishDate < Convert.ToInt32(dt1.ToString("yyyyMM"));
                    }
                    if (!dateValid)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(7, true);
                    }
                }

                #endregion

                #region CIP检查
                // A CIP value that is only one letter followed by one digit after upper-casing,
                // such as 'I2', is flagged.
                if (Regex.IsMatch(GetDataRowValue(dr, "CIP").ToUpper(), @"^[A-Z]\d$"))
                {
                    dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(8, true);
                }
                #endregion

                #region 主题词
                string tw = GetDataRowValue(dr, "ThemeWord");
                string kindSale = GetDataRowValue(dr, "KindSale");
                if (tw != "")
                {
                    // A theme word is flagged when it has no hyphen or dash separator, equals the
                    // shelf category, or contains a half-width or full-width semicolon or a
                    // doubled hyphen.
                    if (!StringUtil.CheckContainString(tw, new string[] { "-", "－", "—" }) || tw == kindSale
                        || tw.IndexOf("；") > -1 || tw.IndexOf(";") > -1 || tw.IndexOf("--") > -1 || tw.IndexOf("－－") > -1)
                    {
                        dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(9, true);
                    }
                }
                #endregion

        			#region 装帧
        			//0 平装1 精装2 横式精装3 横式平装
        			string coverFlag = GetDataRowValue(dr, "CoverFlag");
        			// Only the values 3 and 4 raise a message here, and each raises its own.
        			if (coverFlag == "3")
        			{
        				dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(10, true);
        			}
        			if (coverFlag == "4")
        			{
        				dr["RowQuestion"] = dr["RowQuestion"] + GetQuestionInfo(11, true);
        			}
        			#endregion

                #region 待提交问题
                // RowQuestion is split back on ';', and only pieces that start with '[digits]' are
                // copied, one per line. GetQuestionInfo adds that prefix only for auto-feedback
                // questions, so ToSubmitQuestion lists just those. The duplicated-content piece is
                // kept or dropped as a whole, depending on its question's flag.
                foreach (string question in dr["RowQuestion"].ToString().Split(';'))
                {
                    if (Regex.IsMatch(question, @"^\[\d+\].*"))
                    {
                        dr["ToSubmitQuestion"] = dr["ToSubmitQuestion"] + question + "\r\n";
                    }
                }
                #endregion
            }

            return dtSrc;
        }

        /// <summary>
        /// 判断是否存在于内容表
        /// </summary>
        private bool CheckKindInTable(string Kind, DataTable dtKind)
        {
            // Single quotes in Kind are doubled so it stays one literal in the filter expression,
            // and a null Kind is searched as an empty string; the lookup table must have a Kind
            // column.
            return dtKind.Select("Kind='" + (Kind ?? "").Replace("'", "''") + "'").Length > 0;
        }

        #region 作者检查
        /// <summary>
        /// Checks the eleven creator fields of a row. Type 1 first asks BLL_AuthorRoleStandard
        /// whether the roles conflict and, only if they do not, looks for a name repeated within
        /// one field split on ASCII commas only, unlike GetAllAuthors. Type 2 is true when any
        /// field ends with one of the listed single-character role suffixes. Any other type returns
        /// false.
        /// </summary>
        private bool CheckeAuthorRoleError(DataRow row, int chkType)
        {
            string Writer = GetDataRowValue(row, "Writer");
            string BookEditor = GetDataRowValue(row, "BookEditor");
            string Translator = GetDataRowValue(row, "Translator");
            string Illustrator = GetDataRowValue(row, "Illustrator");
            string Photographer = GetDataRowValue(row, "Photographer");
            string ChiefEditor = GetDataRowValue(row, "ChiefEditor");
            string Checker = GetDataRowValue(row, "Checker");
            string Dictate = GetDataRowValue(row, "Dictate");
            string Tidier = GetDataRowValue(row, "Tidier");
            string Rewriter = GetDataRowValue(row, "Rewriter");
            string OtherAuthor = GetDataRowValue(row, "OtherAuthor");
            bool bErr = false;
            if (chkType == 1)
            {
                bErr = BLL_AuthorRoleStandard.CheckBookAuthorRoleConflict(Writer, BookEditor, Translator, Illustrator,
                    Photographer, ChiefEditor, Checker, Dictate, Tidier, Rewriter, OtherAuthor);
                if (!bErr)
                {
                    bErr = StringUtil.CheckContainTheSameString(Writer.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(BookEditor.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(Translator.Split(new char[] { ',' }), false)
                          || StringUtil.CheckContainTheSameString(Illustrator.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(Photographer.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(ChiefEditor.Split(new char[] { ',' }), false)
                          || StringUtil.CheckContainTheSameString(Checker.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(Dictate.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(Tidier.Split(new char[] { ',' }), false)
                          || StringUtil.CheckContainTheSameString(Rewriter.Split(new char[] { ',' }), false) || StringUtil.CheckContainTheSameString(OtherAuthor.Split(new char[] { ',' }), false);
                }
            }
            if (chkType == 2)
            {
                //作品、授权、编者、摄影、插图、配画、木刻、版画、画派、著作
                string[] roleInfo = new string[] { "译", "图", "文", "书", "临", "析", "解", "校", "述", "画", "绘", "摄", "注", "辑" };
                bErr = StringUtil.EndWithStringArray(Writer, roleInfo) || StringUtil.EndWithStringArray(BookEditor, roleInfo) || StringUtil.EndWithStringArray(Translator, roleInfo)
                    || StringUtil.EndWithStringArray(Illustrator, roleInfo) || StringUtil.EndWithStringArray(Photographer, roleInfo) || StringUtil.EndWithStringArray(ChiefEditor, roleInfo)
                    || StringUtil.EndWithStringArray(Checker, roleInfo) || StringUtil.EndWithStringArray(Dictate, roleInfo) || StringUtil.EndWithStringArray(Tidier, roleInfo)
                    || StringUtil.EndWithStringArray(Rewriter, roleInfo) || StringUtil.EndWithStringArray(OtherAuthor, roleInfo);
            }
            return bErr;
        }
        #endregion
        #region 辅助方法
        /// <summary>
        /// Gathers creator names from the role fields in a fixed order, accepting ASCII and
        /// full-width commas as separators and skipping empty entries and the '--' placeholder.
        /// Entries are kept untrimmed and duplicates are not removed; callers strip spaces before
        /// comparing.
        /// </summary>
        private List<string> GetAllAuthors(DataRow dr)
        {
            List<string> lstCreators = new List<string>();
            foreach (string author in GetDataRowValue(dr, "Writer").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "BookEditor").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Translator").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Rewriter").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Illustrator").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "ChiefEditor").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "OtherAuthor").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Dictate").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Checker").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Tidier").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            foreach (string author in GetDataRowValue(dr, "Photographer").Replace('，', ',').Split(','))
            {
                if (author.Trim() != "" && author.Trim() != "--")
                {
                    lstCreators.Add(author);
                }
            }
            return lstCreators;
        }
        #endregion

        #endregion

        #region 问题库

        /// <summary>
        /// Filled by the constructor and read by GetQuestionInfo, so replacing it changes every
        /// message built afterwards.
        /// </summary>
        public List<BookQuestion> LstBookQuestion { get; set; }

        /// <summary>
        /// Replaces the question list with rows read through command type 17. Each row needs
        /// non-null QuestionID, GroupID, CanFeedback and AutoFeedback values, since Convert throws
        /// on DBNull for those types.
        /// </summary>
        private void InitLstBookQuestion()
        {
            LstBookQuestion = new List<BookQuestion>();

            MD.CmdType = 17;
            DataTable dtQuestion = GetDataTable(MD);
            foreach (DataRow dr in dtQuestion.Rows)
            {
                LstBookQuestion.Add(new BookQuestion()
                    {
                        QuestionID = Convert.ToInt32(dr["QuestionID"]),
                        QuestionName = dr["QuestionName"].ToString(),
                        GroupID = Convert.ToInt32(dr["GroupID"]),
                        CanFeedback = Convert.ToBoolean(dr["CanFeedback"]),
                        AutoFeedback = Convert.ToBoolean(dr["AutoFeedback"])
                    });
            }
        }

        /// <summary>
        /// Finds a question by ID with a linear scan and stops at the first match. Auto-feedback
        /// questions get an '[id]' prefix, which CalcDataRowQuestion later uses to pick submittable
        /// messages: ID 7 named X with AutoFeedback set gives '[7]X;' when the semicolon flag is
        /// on. An unknown ID yields an empty string, or just ';' when the flag is set.
        /// </summary>
        public string GetQuestionInfo(int id, bool append_semicolon = false)
        {
            string ret = "";
            foreach (BookQuestion BQ in LstBookQuestion)
            {
                if (BQ.QuestionID == id)
                {
                    if (BQ.AutoFeedback)
                    {
                        ret = "[" + id.ToString() + "]" + BQ.QuestionName;
                    }
                    else
                    {
                        ret = BQ.QuestionName;
                    }
                    break;
                }
            }

            ret += (append_semicolon ? ";" : "");

            return ret;
        }
    
        #endregion 
    }
}
