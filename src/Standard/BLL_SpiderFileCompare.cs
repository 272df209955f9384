/*
 * Loads the first worksheet of an Excel workbook into a DataTable on a worker thread, cleans every
 * cell, and hands the table with a mapping table to DAL_SpiderFileCompare.WriteToServer.
 * StartTransform starts the thread. TransformData raises OnStratGetPara, runs loadContent, then
 * raises OnWriteToServerOver with the row count and OnEndSetPara with the SID. Each cell is
 * trimmed, stripped of HTML, rewritten by the ReplaceField rules, and the finished table goes
 * through formatTable. The workbook and replace table must be set before StartTransform, either by
 * the four-argument constructor or through WBook and TableReplace.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Text.RegularExpressions;
using Net.SourceForge.Koogra.Excel;
using CommonLib;
using OBDAL;
using OBModel;
using OBModel.Standard;
using OBDAL.Standard;
using OBModel.Args;

namespace PELTEZO.Standard
{
    public class BLL_SpiderFileCompare
    {

        #region private attr
        private Workbook _wbook = null;
        /// <summary>
        /// Replace rules, filtered per column by ReplaceField. ReplaceTypeID, OriString and
        /// NewString are read from each matching row. This field must be non-null once any data
        /// cell is processed.
        /// </summary>
        private DataTable _tableReplace = null;
        /// <summary>
        /// Passed unchanged to WriteToServer. Only the four-argument constructor assigns it,
        /// because no property exposes it.
        /// </summary>
        private DataTable _tableMapping = null;
        /// <summary>
        /// Result table: an SID column plus one column per header, and one row per non-null sheet
        /// row.
        /// </summary>
        private DataTable _table = new DataTable();
        private string _sid = "";
        #endregion
        #region public attr

        /// <summary>
        /// Raised first, with an empty message, before any sheet data is read.
        /// </summary>
        public event EventHandler<MessageArgs> OnStratGetPara;
        public event EventHandler<MessageArgs> OnEndSetPara;
        /// <summary>
        /// Carries _table.Rows.Count as text, for example "0" when the sheet has only a header row.
        /// </summary>
        public event EventHandler<MessageArgs> OnWriteToServerOver;

        /// <summary>
        /// Leaves the workbook, replace table and mapping table null. WBook and TableReplace can be
        /// set later, but the mapping table stays null.
        /// </summary>
        public BLL_SpiderFileCompare()
        {
        }

        public BLL_SpiderFileCompare(DataTable tablereplace, DataTable tablemapping, string path, string guid)
        {
            _tableReplace = tablereplace;
            _tableMapping = tablemapping;
            _wbook = new Workbook(path);
            _sid = guid;

        }
        public DataTable Table
        {
            get
            {
                return _table;
            }
        }
        public DataTable TableReplace
        {
            get
            {
                return _tableReplace;
            }
            set
            {
                _tableReplace = value;
            }
        }
        public Workbook WBook
        {
            get
            {
                return _wbook;
            }
            set
            {
                _wbook = value;
            }
        }
        public string SID
        {
            get
            {
                return _sid;
            }
            set
            {
                _sid = value;
            }
        }
        #endregion

        #region methods
        /// <summary>
        /// Returns at once. The work runs on a new foreground thread, so callers learn of progress
        /// and completion only through the three events.
        /// </summary>
        public void StartTransform()
        {
            Thread th = new Thread(new ThreadStart(this.TransformData));
            th.Start();
        }
        /// <summary>
        /// Handlers run on this worker thread in the order start, row count, end. The row count is
        /// raised only after loadContent, and any WriteToServer call inside it, has returned.
        /// </summary>
        private void TransformData()
        {
            string stratmsg = "";
            StratGetPara(stratmsg);
            loadContent();
            WriteToServerOver(_table.Rows.Count.ToString());
            EndSetPara(_sid);
        }




        private void loadContent()
        {

            Worksheet sheet = _wbook.Sheets[0];
            // MaxRow is the last row index, so 0 means there is nothing beyond the header; in that
            // case no columns are added and nothing is written.
            if (sheet.Rows.MaxRow > 0)
            {
                if (!_table.Columns.Contains("SID"))
                {
                    // Added before the header columns, so on a fresh table SID is column 0 and
                    // each header column's index is its cell index plus one.
                    _table.Columns.Add(new DataColumn("SID"));
                }
                Row firstRow = sheet.Rows[0];
                for (uint colIndex = 0; colIndex <= firstRow.Cells.MaxCol; colIndex++)
                {
                    // Headers are trimmed and upper-cased; a blank or repeated header gets an
                    // unnamed column (ColumnN), so every later column stays on its own cell.
                    string header = Convert.ToString(firstRow.Cells[colIndex] == null ? null : firstRow.Cells[colIndex].Value).Trim().ToUpper();
                    _table.Columns.Add(new DataColumn(_table.Columns.Contains(header) ? "" : header));
                }
                // Starts at 1 to skip the header row; the bound is inclusive because MaxRow is an
                // index.
                for (uint rowIndex = 1; rowIndex <= sheet.Rows.MaxRow; rowIndex++)
                {
                    // A blank row, which the reader gives as null, is skipped.
                    if (sheet.Rows[rowIndex] == null)
                        continue;
                    DataRow row = _table.NewRow();
                    string colname = "";
                    Cell colvalue = null;
                    // Walks the table's columns, not the sheet's cells: SID takes _sid and column
                    // k reads cell k - 1. For columns [SID, 书名, 定价], index 2 (定价) reads cell 1. A
                    // sheet header that upper-cases to SID was already taken, so it became an
                    // unnamed column and is read as data.
                    for (uint index = 0; index < _table.Columns.Count; index++)
                    {
                        colname = _table.Columns[(int)index].ColumnName.ToUpper();
                        if (colname.Equals("SID"))
                        {
                            row[(int)index] = _sid.ToString();
                        }
                        else
                        {
                            colvalue = sheet.Rows[rowIndex].Cells[index - 1];
                            // A missing cell leaves the field DBNull, while a present cell with a
                            // null value becomes an empty string.
                            if (colvalue != null)
                            {
                                string strValue = "";

                                if (colvalue.Value != null)
                                {
                                    strValue = colvalue.Value.ToString().Trim();
                                }


                                // HTML is stripped first, so replace rules match the text left
                                // after stripping; rules are looked up by the upper-cased column
                                // name.
                                strValue = RemoveHtmlString(strValue);
                                strValue = GetReplaceData(strValue, colname);

                                row[(int)index] = strValue;
                            }
                        }

                    }
                    _table.Rows.Add(row);

                }
                // formatTable edits the table in place and returns the same instance; only then is
                // it passed to WriteToServer.
                _table = formatTable(_table);
                OBDAL.Standard.DAL_SpiderFileCompare.WriteToServer(_table, _tableMapping);
            }


        }

        /// <summary>
        /// 格式化
        /// </summary>
        /// <param name="table"></param>
        private DataTable formatTable(DataTable table)
        {
            List<DataRow> wrongDataRowList = new List<DataRow>();
            foreach (DataRow row in table.Rows)
            {
                // Each named column is normalized only when the sheet had that header. Every
                // formatter gets the raw field, DBNull included, except CIP分类, which turns DBNull
                // into an empty string first.
                if (table.Columns.Contains("CIP分类"))
                    row["CIP分类"] = BookCommonProcess.FormatCIP(Convert.ToString(row["CIP分类"] == DBNull.Value ? "" : row["CIP分类"]));
                if (table.Columns.Contains("出版日期"))
                    row["出版日期"] = BookCommonProcess.formatPublishDate(row["出版日期"]);
                if (table.Columns.Contains("版次"))
                {
                    // An edition found in 书名 overrides the 版次 cell, and FormatBookVersion then
                    // runs on whichever value won. An empty result from the title keeps the cell's
                    // own value.
                    if (table.Columns.Contains("书名"))
                    {
                        string BookVersion_temp = BookCommonProcess.formatBookVersionInTitle(row["书名"]);
                        if (!string.IsNullOrEmpty(BookVersion_temp))
                        {
                            row["版次"] = BookVersion_temp;
                        }
                    }
                    row["版次"] = BookCommonProcess.FormatBookVersion(row["版次"]);
                }
                if (table.Columns.Contains("作者"))
                    row["作者"] = BookCommonProcess.FormatOriAuthor(row["作者"]);
                if (table.Columns.Contains("原始作者"))
                    row["原始作者"] = BookCommonProcess.FormatOriAuthor(row["原始作者"]);
                if (table.Columns.Contains("定价"))
                    row["定价"] = BookCommonProcess.formatPrice(row["定价"]);
                
                // Runs after the formatters, so the limit applies to formatted text, and DBNull
                // fields are skipped. Any column other than 目录, 内容简介, 试读章节 and 作者编者介绍 becomes ""
                // when longer than 500 characters; for example, a 501-character 作者 becomes "". 目录
                // is left as is, and the other three go through StandardIntroduction.
                foreach (DataColumn col in table.Columns)
                {
                    if (row[col.ColumnName] != DBNull.Value)
                    {
                        if (col.ColumnName != "目录" && col.ColumnName != "内容简介" && col.ColumnName != "试读章节" && col.ColumnName != "作者编者介绍")
                        {
                            if (row[col.ColumnName].ToString().Length > 500)
                                row[col.ColumnName] = "";
                        }
                        else if (col.ColumnName == "内容简介" || col.ColumnName == "试读章节" || col.ColumnName == "作者编者介绍")
                        {
                            string content = row[col.ColumnName].ToString();
                            row[col.ColumnName] = BookCommonProcess.StandardIntroduction(content);
                        }
                    }
                }

            }
            foreach (DataRow wrongRow in wrongDataRowList)
            {
                table.Rows.Remove(wrongRow);
            }
            return table;
        }

        private string formatCip(object value)
        {
            if (value == null || value == DBNull.Value)
                return "";
            string result = value.ToString();
            result = result.Replace(" ", "").Replace("—", "-").Replace("：", ":");
            if (result == "")
                return result;
            result = StringUtil.CharToHalf(result);
            result = result.ToUpper();
            string fullChar = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789a-:()=“”\"<>/[]{}+.\\;；,，、①②③④⑤⑥⑦⑧⑨";
            char[] chars = result.ToCharArray();
            if (!StringUtil.CheckContainAllChar(fullChar, chars))
                return "";
            fullChar = "-:()=“”\"<>/[]{}+.\\;；,，、①②③④⑤⑥⑦⑧⑨";
            Char[] removeChars = fullChar.ToCharArray();
            string number = StringUtil.RemoveChar(result, removeChars);
            if (StringUtil.CheckOnlyLetter(number) || StringUtil.CheckOnlyNumber(number))
                return "";
            if (StringUtil.GetMaxCountOfContinuousNumber(result) >= 4)
                return "";
            fullChar = "WwYy";
            if (StringUtil.CheckContainChar(result, fullChar.ToCharArray()))
                return "";
                fullChar = "LlMm";
                if (StringUtil.CheckContainChar(result, fullChar.ToCharArray()) && Regex.IsMatch("辅助字符" + result.ToUpper(), "[^T][L|M]"))
                    return "";
            fullChar = "=“”\"<>[]{}+";
            if (!GlbFuncIntf.CheckContainChar(result, fullChar.ToCharArray()))
            {
                Regex myReg = new Regex(@"[A-Z]+[\d|-]{0,1}\d[\d.|-]{0,}\d{0,}A?", RegexOptions.Singleline);
                MatchCollection mc = myReg.Matches(result);
                int indexMatch = 0;
                fullChar = "";
                foreach (Match m in mc)
                {
                    if (m.Success)
                    {
                        indexMatch++;

                    }
                    fullChar += StringUtil.GetCircleNumber(indexMatch) + m.Groups[0].Value.TrimEnd('-');
                }
                if (indexMatch == 1)
                {
                    fullChar = fullChar.Substring(1);

                }
                result = fullChar;
            }

            return result;
        }



        private string RemoveHtmlString(string src)
        {
            return StringUtil.ClearHtmlString(src);
        }

        /// <summary>
        /// Rules run one after another in the order Select returns them, each working on the
        /// previous rule's output. ReplaceTypeID picks the action, and values outside 1 to 7 do
        /// nothing. In the filter, single quotes in the column name are doubled, and a null name
        /// becomes ''. The final Trim removes spaces a NewString leaves at either end.
        /// </summary>
        private string GetReplaceData(string strSource, string colName)
        {
            strSource = strSource.Replace(" ", " "); //空格
            // Non-breaking spaces become plain spaces, so rules written with ordinary spaces match
            // them.
            strSource = strSource.Replace("\u00A0", " "); //空格
            string returns = strSource;
            DataRow[] rows = this._tableReplace.Select("ReplaceField = '" + (colName ?? "").Replace("'", "''") + "'");
            if (rows != null && rows.Length > 0)
            {
                foreach (DataRow row in rows)
                {
                    int replaceTypeID = Convert.ToInt32(row["ReplaceTypeID"]);
                    string strOri = row["OriString"].ToString();
                    string strNew = row["NewString"].ToString();
                    switch (replaceTypeID)
                    {
                        // Replaces every occurrence: "a-b-c" with OriString "-" and NewString "/"
                        // gives "a/b/c".
                        case 1:
                            {
                                if (returns.Contains(strOri))
                                {
                                    returns = returns.Replace(strOri, strNew);
                                }
                                break;
                            }
                        // The whole value must equal OriString; it is then swapped for NewString.
                        case 2:
                            {
                                if (returns.Equals(strOri))
                                {
                                    returns = strNew;
                                }
                                break;
                            }
                        // Suffix replace: the LastIndexOf test means the value ends with
                        // OriString. For example, "12.00元" with OriString "元" and NewString ""
                        // gives "12.00".
                        case 3:
                            {
                                if (returns.LastIndexOf(strOri) > -1 && returns.LastIndexOf(strOri) == returns.Length - strOri.Length)
                                {
                                    returns = returns.Substring(0, returns.LastIndexOf(strOri)) + strNew;
                                }
                                break;
                            }
                        // Prefix replace: only a leading OriString is swapped, and the rest is
                        // kept.
                        case 5:
                            {
                                if (returns.IndexOf(strOri) == 0)
                                {
                                    returns = strNew + returns.Substring(strOri.Length);
                                }
                                break;
                            }
                        // Unlike case 1, any occurrence replaces the whole value with NewString.
                        case 4:
                            {
                                if (returns.Contains(strOri))
                                {
                                    returns = strNew;
                                }
                                break;
                            }
                        case 6:
                            {
                                if (returns.IndexOf(strOri) == 0)
                                {
                                    returns = strNew;
                                }
                                break;
                            }
                        // Same suffix test as case 3, but the whole value is replaced.
                        case 7:
                            {
                                if (returns.LastIndexOf(strOri) > -1 && returns.LastIndexOf(strOri) == returns.Length - strOri.Length)
                                {
                                    returns = strNew;
                                }
                                break;
                            }

                    }
                }
            }
            return returns.Trim();
        }
        #endregion
        #region event
        /// <summary>
        /// Each raiser skips the call when no handler is subscribed; handlers run synchronously on
        /// the worker thread.
        /// </summary>
        private void StratGetPara(string msg)
        {
            if (OnStratGetPara != null)
            {
                OnStratGetPara(this, new MessageArgs(msg));
            }
        }
        private void WriteToServerOver(string msg)
        {
            if (OnWriteToServerOver != null)
            {
                OnWriteToServerOver(this, new MessageArgs(msg));
            }
        }
        private void EndSetPara(string msg)
        {
            if (OnEndSetPara != null)
            {
                OnEndSetPara(this, new MessageArgs(msg));
            }
        }
        #endregion
    }
}
