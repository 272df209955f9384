/*
 * Rewrites an uploaded sheet into a new .xls workbook whose header row uses standard column names.
 * .xls files that the reader selector recognises as XLS are read with Koogra, and other .xls or
 * .xlsx files are read through a selected reader. Either way the content goes into the first of
 * ten new sheets, and every cell written is also recorded in DtResult. Before reading, the
 * settings tables are turned into rename, merge and removal lists that hold formatted, lowercased
 * source names. After reading, invalid columns are removed, headers are renamed, columns with the
 * same target are merged and invalid columns are removed again. The result is saved next to the
 * input. Read errors are thrown, while errors after reading return an empty name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib;
using NPOI.HSSF.UserModel;

namespace PELTEZO.DataProcess
{
    public class BLL_ExcelPreAnalyze
    {
        private List<RenameCol> mRenameCol;
        private List<MergeCol> mMergeCol;
        /// <summary>
        /// Maps a standard column name to a comma-separated list of header indexes, e.g. "Summary"
        /// to "2,5"; the first index is the column that is kept.
        /// </summary>
        private Dictionary<string, string> mColName_ToMergeColIndex;
        private List<string> mToRemoveCol;
        private DataTable mDtResult;

        /// <summary>
        /// StrAppend is a separator added to the end of each non-empty value of the column while it
        /// is read.
        /// </summary>
        private struct MergeCol
        {
            public string SourceColName;
            public string StandardColName;
            public string StrAppend;
        }

        private struct RenameCol
        {
            public string SourceColName;
            public string StandardColName;
        }

        public BLL_ExcelPreAnalyze()
        {
            // Built once and never cleared, so rows from several PreAnalyzeExcelFile calls
            // accumulate; row counts from the header row, which is 0.
            mDtResult = new DataTable();
            mDtResult.Columns.Add("row", typeof(Int32));
            mDtResult.Columns.Add("col", typeof(Int32));
            mDtResult.Columns.Add("resultValue", typeof(string));
            mDtResult.Columns.Add("referenceValue", typeof(string));

            this.HeaderRowIndex = 0;
        }

        public DataTable DtResult
        {
            get { return mDtResult; }
        }

        public Int32 HeaderRowIndex { get; set; }

        /// <summary>
        /// 预分析excel文件，将excel数据格式化，返回格式化后的文件名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public string PreAnalyzeExcelFile(string filename, DataTable dtExcelColSetting, DataTable dtExcelColToRemove)
        {
            //文件格式的调整尽量在Excel工作表上直接修改，不要如使用NPOI对读取的数据修改后写入新的文件，使用这种方法会丢失格式
            mRenameCol = new List<RenameCol>();
            mMergeCol = new List<MergeCol>();
            mColName_ToMergeColIndex = new Dictionary<string, string>();
            mToRemoveCol = new List<string>();

            foreach (DataRow dr in dtExcelColSetting.Rows)
            {
                // A setting with IsAppend true becomes a merge column, and any other setting
                // becomes a rename.
                if (Convert.ToBoolean(dr["IsAppend"]))
                {
                    MergeCol col;
                    col.SourceColName = FormartFieldName(dr["SourceColName"].ToString().ToLower());
                    col.StandardColName = dr["StandardColName"].ToString();
                    col.StrAppend = dr["StrAppend"].ToString();
                    // The keywords 换行 and 空行 become one and two CRLF line breaks; any other text
                    // is used as the separator literally.
                    if (col.StrAppend.Trim() == "换行") col.StrAppend = "\r\n";
                    if (col.StrAppend.Trim() == "空行") col.StrAppend = "\r\n\r\n";

                    mMergeCol.Add(col);
                }
                else
                {
                    RenameCol col;
                    col.SourceColName = FormartFieldName(dr["SourceColName"].ToString().ToLower());
                    col.StandardColName = dr["StandardColName"].ToString();
                    mRenameCol.Add(col);

                }
            }

            foreach (DataRow dr in dtExcelColToRemove.Rows)
            {
                string colname = FormartFieldName(dr["SourceColName"].ToString().ToLower());
                // Duplicate removal names are listed once.
                if (!mToRemoveCol.Contains(colname))
                {
                    mToRemoveCol.Add(colname);
                }
            }

            HSSFWorkbook wbk = null;
            NPOI.SS.UserModel.ISheet sheet = null;
            try
            {
                // Ten empty sheets are created so the saved workbook always has sheets even when
                // the input holds no data; only sheet 0 is filled.
                wbk=new HSSFWorkbook();
                //可能存在xls格式实际上是空的情况，故默认建立10个sheet
                for (int i = 1; i <= 10; i++)
                {
                    wbk.CreateSheet("Sheet" + i.ToString());
                }
                sheet = wbk.GetSheetAt(0);
                //1 根据扩展名确定是excel还是文本
                string extionText = System.IO.Path.GetExtension(filename).ToLower();
                // A .xls file that the selector does not identify as XLS content is read as
                // another format; extensions other than .xls and .xlsx throw.
                if (extionText == ".xls")
                {
                    //2 excel的首选项可能不是excel的文件格式，按读取xls文档的方式读取，按读取其他文本的方式判断文档是否为空	
                    IFileReader infile = CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(filename);
                    if (infile is CommonLib.StructuredDataFileParser.FILETYPE.XLS.XLSReader)
                    {
                        readXls(filename, ref sheet);  //按xls读取
                    }
                    else readOther(filename, ref sheet);//按其他文本的方式 触发异常
                }
                else if (extionText == ".xlsx")
                {
                    //3 如果是xlsx,按其他方式读取，可能会触发异常
                    readOther(filename, ref sheet);
                }
                else throw new Exception("不支持的文件类型！");
            }
            catch (Exception ex)
            {
                // Read errors are rethrown to the caller, unlike errors in the steps below, which
                // return an empty string.
                throw ex;
            }

            //4搭建文件格式
            try
            {
                //4.1 将不是有效的列预先清除
                RemoveInvalidCols(ref sheet);
                //4.2 替换表中的列名至系统标准
                ReplaceColName(ref sheet);
                //4.3 将重复的列名进行合并               
                MergeTheSameCol(ref sheet);
                //4.4 将不是有效的列预先清除
                RemoveInvalidCols(ref sheet);

                //5保存文件 避免错误
                string newFilename = filename + ".temp.xls";
                // The second RemoveInvalidCols is what drops duplicate columns: ReplaceColName
                // blanks their header and MergeTheSameCol empties their cells, so
                // GetInvalidColIndex then sees an empty name.
                if (System.IO.File.Exists(newFilename)) System.IO.File.Delete(newFilename);
                // Example: "books.xls" is saved as "books.xls.temp.xls", and an old file with that
                // name is replaced.
                filename = newFilename;
                using (System.IO.FileStream file = new System.IO.FileStream(filename, System.IO.FileMode.Create))
                {
                    wbk.Write(file);                    
                } 
                return filename;
            }
            catch
            { return string.Empty; }
            finally
            {
                // Runs after the return above as well, releasing the workbook on both success and
                // failure.
                sheet = null; wbk = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// 字段名的格式化
        /// 格式化字段名:转换为半角，删除空格，将小括号标记的删除
        /// </summary>
        /// <param name="fieldname"></param>
        /// <returns></returns>
        private string FormartFieldName(string fieldname)
        {
            // Removes whitespace after half-width conversion and turns dots into underscores and
            // square brackets into parentheses. The result of StringUtil.RemoveStringInParentheses
            // is then used unless the name contains (英文), (原文) or (千字); in that case isNeedRemove
            // is true and those tags stay. If the stripped form is empty, only the parenthesis
            // characters are removed. No lowercasing is done here; callers lowercase.
            fieldname = RemoveInvalidChar(fieldname).Replace('.', '_');
            fieldname = fieldname.Replace('【', '(').Replace('】', ')').Replace('[','(').Replace(']',')');
            //仅删除首位的小括号标记
            string fieldnameExcludeSEFlag = StringUtil.RemoveStringInParentheses(fieldname).Trim();
            if (!string.IsNullOrEmpty(fieldnameExcludeSEFlag))
            {               
                bool isNeedRemove = false;
                List<string> keptTags = new List<string>();
                keptTags.Add("英文"); keptTags.Add("原文"); keptTags.Add("千字");
                foreach (string s in keptTags)
                {
                    if (fieldname.Replace(" ", "").IndexOf("(" + s + ")") > -1)
                    { isNeedRemove = true; break; }

                }
                if (!isNeedRemove)
                    fieldname = fieldnameExcludeSEFlag;
            }
            else fieldname = fieldname.Replace("(", "").Replace(")", "");

            return fieldname;

        }

        /// <summary>
        /// 删除格式化数据中的 调整对Excel格式无意义的字符
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string RemoveInvalidChar(string value)
        {
            // Converts to half-width, then removes tabs, CR, LF, ASCII spaces and the ideographic
            // space.
            return StringUtil.CharToHalf(value).Replace("\t", "").Replace("\r", "").Replace("\n", "").Replace(" ", "").Replace("　", "");
        }

        /// <summary>
        /// 读取excel数据并格式化至sheet中
        /// 格式化内容包括：删除数据中的\r\t，替换列名至系统标准列名称，替换前将列名格式化处理
        /// </summary> 
        private void readXls(string filename, ref NPOI.SS.UserModel.ISheet sheet)
        {
            // Only the first worksheet of the source file is read.
            Net.SourceForge.Koogra.Excel.Worksheet wks = new Net.SourceForge.Koogra.Excel.Workbook(filename).Sheets[0];

            uint maxCol = 0;
            string cellStr = "";
            string formula = "";
            Dictionary<uint, string> dicMergeCol = new Dictionary<uint, string>();
            // Rows before HeaderRowIndex are skipped and output row = rowIndex - HeaderRowIndex,
            // e.g. with header 2 the source row 5 becomes sheet row 3.
            for (uint rowIndex = 0; rowIndex <= wks.Rows.MaxRow; rowIndex++)
            {
                if (rowIndex >= HeaderRowIndex)
                {
                    // A missing header row ends reading; a missing data row is skipped.
                    if (wks.Rows[rowIndex] == null)
                    {
                        if (rowIndex == HeaderRowIndex) break;
                        continue;
                    }
                    //从首行数据确定列数
                    if (rowIndex == HeaderRowIndex) maxCol = wks.Rows[rowIndex].Cells.MaxCol;

                    else if (wks.Rows[rowIndex].Cells.MaxCol > maxCol)
                    {
                        //如果本行的列数比首行多  且多列中没有数据则支持读取 否则报错
                        bool isNoValue = true;
                        // A later row may be wider than the header only if the extra cells are
                        // blank after RemoveInvalidChar; those cells are then dropped, otherwise
                        // the error gives the 1-based row number.
                        for (uint col = maxCol + 1; col <= wks.Rows[rowIndex].Cells.MaxCol; col++)
                        {
                            string value = ExcelWrapper.GetWorksheetRowCellString(wks, rowIndex, col, ref formula);
                            if (!string.IsNullOrEmpty(RemoveInvalidChar(value)))
                            {
                                isNoValue = false;
                                break;
                            }
                        }
                        if (!isNoValue) throw new Exception(string.Format("第{0}行与首行的列数不一致！", rowIndex + 1));

                    }
                    //2 创建新行
                    NPOI.SS.UserModel.IRow rowNew = sheet.CreateRow((int)rowIndex - HeaderRowIndex);

                    // Every row gets cells 0 to maxCol taken from the header, so shorter rows are
                    // padded to the header width.
                    for (uint col = 0; col <= maxCol; col++)
                    {
                        // 创建新行
                        NPOI.SS.UserModel.ICell cell = rowNew.CreateCell((int)col);
                        cellStr = ExcelWrapper.GetWorksheetRowCellString(wks, rowIndex, col, ref formula);

                        //首行确定列替换
                        if (rowIndex == HeaderRowIndex)
                        {
                            //首行确定将要合并的列
                            foreach (MergeCol mc in mMergeCol)
                            {
                                // A header matches when its trimmed raw text or its formatted
                                // lowercase form equals the setting; the first match ends the
                                // search, and the column is recorded only if it has a separator.
                                if (mc.SourceColName == cellStr.Trim() || mc.SourceColName == FormartFieldName(cellStr).ToLower())
                                {
                                    if (!string.IsNullOrEmpty(mc.StrAppend))
                                        dicMergeCol.Add(col, mc.StrAppend);
                                    break;
                                }
                            }
                            cellStr = FormartFieldName(cellStr);
                        }
                        //此后合并数据                        
                        else if (dicMergeCol.ContainsKey(col)
                            && !string.IsNullOrEmpty(cellStr)
                            && cellStr.Length + dicMergeCol[col].Length < 32767)
                            cellStr += dicMergeCol[col];

                        cell.SetCellValue(cellStr);

                        // referenceValue holds the formula text returned for the cell by
                        // GetWorksheetRowCellString.
                        this.mDtResult.Rows.Add(new object[]{ Convert.ToInt32(rowIndex) -HeaderRowIndex
                                                            , Convert.ToInt32(col)
                                                            , cellStr
                                                            , formula});
                    }


                }

            }
        }

        /// <summary>
        /// 读其他类型数据文件
        /// </summary>
        private void readOther(string filename, ref NPOI.SS.UserModel.ISheet sheet)
        {
            //1 读取数据文件
            IFileReader infile = CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(filename);
            // Output always starts at sheet row 0, with the header taken from the DataTable column
            // names; HeaderRowIndex only decides whether the header check handler is set.
            if (HeaderRowIndex > 0)
                infile.CheckFieldValid = new HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
            //开始做列名检查
            DataTable table = infile.GetData(0);

            //如果字段列中有空列或者Colum开头的列，则删除
            List<string> emptyColumns = new List<string>();

            foreach (DataColumn col in table.Columns)
            {
                // Columns with generated names starting "column" or "unknowcolumn" (any case) and
                // columns with no non-blank value are collected first and removed after the loop,
                // since Columns cannot change while it is being enumerated.
                if (col.ColumnName.ToLower().StartsWith("column") || col.ColumnName.ToLower().StartsWith("unknowcolumn"))
                {
                    emptyColumns.Add(col.ColumnName);
                    continue;
                }
                //检查列值是否全部为空，如果为空则删除本列（包括字段行），此后剩下的列为有数据的列
                bool existValue = false;
                foreach (DataRow dr in table.Rows)
                {
                    if (dr[col] != DBNull.Value && !string.IsNullOrEmpty(dr[col].ToString().Trim()))
                    {
                        existValue = true;
                        break;
                    }
                }
                if (!existValue) emptyColumns.Add(col.ColumnName);               
            }
            foreach (string colname in emptyColumns)
                table.Columns.Remove(colname);

            //2 所有数据有值的列均保留，检查字段行是否有空列
            if (table.Columns.Count <= 0)
                throw new Exception("字段行有异常！");
            //3 附值至新建的excel
            NPOI.SS.UserModel.IRow row = sheet.CreateRow(0);
            int iRow = 0; int iCol = 0;
            string cellStr = "";

            //读取首行
            Dictionary<int, string> mergeCol = new Dictionary<int, string>();
            foreach (DataColumn col in table.Columns)
            {
                foreach (MergeCol mc in mMergeCol)
                {
                    // Unlike readXls, a matching setting with an empty separator does not end the
                    // search, so a later matching setting with a separator can still apply.
                    if (mc.SourceColName == col.ColumnName || FormartFieldName(col.ColumnName).ToLower() == mc.SourceColName)
                    {
                        if (!string.IsNullOrEmpty(mc.StrAppend))
                        {
                            mergeCol.Add(iCol, mc.StrAppend);
                            break;
                        }
                    }
                }

                NPOI.SS.UserModel.ICell cell = row.CreateCell(iCol);
                cellStr = FormartFieldName(col.ColumnName);
                cell.SetCellValue(cellStr);

                // Header cells are recorded at row 0 with the formatted name as both result and
                // reference value.
                mDtResult.Rows.Add(new object[]{iRow, iCol , cellStr , cellStr});
                iCol++;
            }

            iRow++;
            foreach (DataRow dr in table.Rows)
            {
                NPOI.SS.UserModel.IRow currentRow = sheet.CreateRow(iRow);
                iCol = 0;

                foreach (DataColumn dc in table.Columns)
                {
                    NPOI.SS.UserModel.ICell cell = currentRow.CreateCell(iCol);

                    // DBNull becomes "", so empty cells never receive a separator.
                    cellStr = dr[dc] == DBNull.Value ? "" : dr[dc].ToString();
                    //合并列
                    if (mergeCol.ContainsKey(iCol)
                        && !string.IsNullOrEmpty(cellStr)
                        && cellStr.Length + mergeCol[iCol].Length < 32767)
                        cellStr += mergeCol[iCol];

                    cell.SetCellValue(cellStr);

                    this.mDtResult.Rows.Add(new object[]{iRow, iCol , cellStr , cellStr});
                    iCol++;
                }
                iRow++;
            }
            table.Clear();
            table = null;
        }

        /// <summary>
        /// 将对应列按对应规则重命名字段
        /// </summary>
        private bool ReplaceColName(ref NPOI.SS.UserModel.ISheet sheet)
        {

            // The first row the enumerator returns is the header row, sheet row 0, written by both
            // readers.
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            rows.MoveNext();
            //逐行排查行字段行列名是否数据库定义列名
            NPOI.HSSF.UserModel.HSSFRow tempRow;
            tempRow = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;
            for (int fieldIndex = 0; fieldIndex < tempRow.LastCellNum; fieldIndex++)
            {
                NPOI.SS.UserModel.ICell fieldCell = tempRow.GetCell(fieldIndex);
                if (fieldCell != null)
                {
                    // The "(必传)" tag is removed and the name lowercased before it is compared with
                    // the rename and merge settings.
                    string fieldName = this.FormartFieldName(GetCellValue(fieldCell)).Replace("(必传)","").ToLower();
                    //重命名对应列
                    foreach (RenameCol rc in mRenameCol)
                    {
                        // The first matching rename wins, and the merge check below still compares
                        // the name as it was before renaming.
                        if (fieldName == FormartFieldName(rc.SourceColName.ToLower()))
                        {
                            fieldCell.SetCellValue(rc.StandardColName);
                            break;
                        }
                    }

                    //记录将要合并的列
                    foreach (MergeCol mc in mMergeCol)
                    {
                        // The first matching header keeps the standard name and starts the index
                        // list; later matches have their header cleared and their index appended,
                        // e.g. headers 2 and 5 give "2,5" with header 5 set to "".
                        if (fieldName == mc.SourceColName || fieldName == mc.StandardColName)
                        {
                            if (mColName_ToMergeColIndex.ContainsKey(mc.StandardColName))
                            {
                                //是重复列，先清空首行的列，表示直接删除
                                mColName_ToMergeColIndex[mc.StandardColName] += "," + fieldIndex.ToString();

                                fieldCell.SetCellValue("");
                            }
                            else
                            {
                                fieldCell.SetCellValue(mc.StandardColName);
                                mColName_ToMergeColIndex.Add(mc.StandardColName, fieldIndex.ToString());
                            }
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// 若存在相同目标至系统列名 则将除首列外的其他列中的数据合并进首列
        /// </summary>
        private bool MergeTheSameCol(ref NPOI.SS.UserModel.ISheet sheet)
        {
            // The header row is skipped; each data row handles every entry of
            // mColName_ToMergeColIndex.
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            int rowIndex = 0;
            while (rows.MoveNext())
            {
                rowIndex++;
                if (rowIndex == 1) continue; //表头不合并数据，只做标注

                NPOI.HSSF.UserModel.HSSFRow tempRow = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;

                //某一行中 待合并数据的列
                foreach (KeyValuePair<string, string> toMergeCol in mColName_ToMergeColIndex)
                {
                    //该列数据合并到下标为index的列
                    int index = Convert.ToInt32(toMergeCol.Value.Split(',')[0]);
                    if (tempRow.Cells.Count >= index + 1)
                    {
                        string cellStr = GetCellValue(tempRow.Cells[index]);
                        //逐列合并数据
                        foreach (string i in toMergeCol.Value.Split(','))
                        {
                            // Non-empty values from the other listed columns are appended to the
                            // first column in list order without a separator, which was added
                            // while reading, and their cells are emptied. Example: "A\r\n" in 2
                            // and "B\r\n" in 5 give "A\r\nB\r\n" in 2.
                            if (Convert.ToInt32(i) != index
                                && tempRow.Cells.Count > Convert.ToInt32(i)
                                && tempRow.Cells[Convert.ToInt32(i)] != null
                                && !string.IsNullOrEmpty(GetCellValue(tempRow.Cells[Convert.ToInt32(i)])))
                            {
                                cellStr += GetCellValue(tempRow.Cells[Convert.ToInt32(i)]);
                                tempRow.Cells[Convert.ToInt32(i)].SetCellValue("");
                            }
                        }

                        NPOI.SS.UserModel.ICell cell = tempRow.Cells[index];
                        if (cell == null) cell = tempRow.CreateCell(index);

                        // Text longer than 32767 becomes its first 32760 characters plus "...",
                        // 32763 in all; exactly 32767 is kept.
                        if (cellStr.Length > 32767) cellStr = cellStr.Substring(0, 32760) + "...";
                        cell.SetCellValue(cellStr);

                    }
                }
            }
            return true;
        }

        private bool RemoveInvalidCols(ref NPOI.SS.UserModel.ISheet sheet)
        {
            int startCol = 0;
            while (true)
            {
                // The search restarts at the removed index, because the next column has shifted
                // into it; it ends when -1 is returned.
                int invalidCol = GetInvalidColIndex(ref sheet, startCol);
                if (invalidCol < 0) break;

                RemoveInvalidCol(ref sheet, invalidCol);
                startCol = invalidCol;
            }

            return true;
        }

        /// <summary>
        /// 获取无效列 (列名格式化后为空列 vs.下方所有行的本列数值为空)
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="startCol">开始搜索的列</param>
        /// <returns></returns>
        private int GetInvalidColIndex(ref NPOI.SS.UserModel.ISheet sheet, int startCol)
        {
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            //找到起始行的字段行列名数值         
            rows.MoveNext();
            // LastCellNum is one past the last header cell index, so columns 0 to maxCol-1 are
            // checked.
            int maxCol = ((NPOI.HSSF.UserModel.HSSFRow)rows.Current).LastCellNum;

            for (int col = startCol; col < maxCol; col++)
            {
                // The enumerator is reset for each column so the scan below starts at the first
                // data row.
                rows.Reset();
                rows.MoveNext();
                NPOI.HSSF.UserModel.HSSFRow tempRow = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;

                //从起始列向后查找空列
                NPOI.SS.UserModel.ICell cell = null;
                cell = tempRow.GetCell(col);
                // A column with no header cell is never reported, even if its data is empty.
                if (cell != null)
                {
                    string colname = FormartFieldName(GetCellValue(cell));
                    // A column is invalid when its formatted name is empty or on the removal list,
                    // or when every data row holds only characters that RemoveInvalidChar strips.
                    if (colname == ""  || mToRemoveCol.Contains(colname.ToLower()))
                        return col;

                    //检查该列下面所有行的数值是否为空
                    bool isEmptyCol = true;
                    while (rows.MoveNext())
                    {
                        tempRow = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;
                        cell = tempRow.GetCell(col);
                        if (!string.IsNullOrEmpty(RemoveInvalidChar(GetCellValue(cell))))
                        {
                            isEmptyCol = false;
                            break;
                        }
                    }
                    if (isEmptyCol) return col;
                }

            }
            return -1;
        }

        /// <summary>
        /// 将该列数值向前移一列，即将此后的列的数据顺次填入空列，直到最后一个单元格的数据移入前一列
        /// 该有效取决于最后一个单元格的数值为空值，而且地上的所有行中的最后一个单元格均为空值，否则会删除数据
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="invalidCol">无效列</param>
        /// <returns></returns>
        private bool RemoveInvalidCol(ref NPOI.SS.UserModel.ISheet sheet, int invalidCol)
        {
            System.Collections.IEnumerator rows = sheet.GetRowEnumerator();
            //找到起始行的字段行列名数值
            int maxCol = -1;
            while (rows.MoveNext())
            {
                NPOI.HSSF.UserModel.HSSFRow tempRow = (NPOI.HSSF.UserModel.HSSFRow)rows.Current;
                // The header width is applied to every row, so cells beyond it in a data row are
                // not moved.
                if (maxCol < 0) maxCol = tempRow.LastCellNum;
                //移动列
                for (int col = invalidCol; col < maxCol - 1; col++)
                {
                    NPOI.SS.UserModel.ICell cell = tempRow.GetCell(col);
                    if (cell == null) cell = tempRow.CreateCell(col);
                    //取之后的列预先设定好的值
                    string cellStr = GetCellValue(tempRow.GetCell(col + 1));
                    cell.SetCellValue(cellStr);
                }
                //清除最后一个列的数据
                if (tempRow.GetCell(maxCol - 1) != null)
                    tempRow.RemoveCell(tempRow.GetCell(maxCol - 1));
            }
            return true;
        }

        /// <summary>
        /// 获取单元格字符类型的数据
        /// </summary>
        /// <param name="cell"></param>
        /// <returns></returns>
        private string GetCellValue(NPOI.SS.UserModel.ICell cell)
        {
            // A missing cell reads as ""; full-width parentheses become ASCII ones so they match
            // the parentheses used in FormartFieldName.
            if (cell == null) return "";
            return cell.ToString().Replace("（", "(").Replace("）", ")");

        }

    }
}
