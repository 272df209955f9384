/*
 * Imports item sheets file by file. BatchImportData numbers the files in MD.FilePath and calls
 * ImportData for each. ImportData checks that all eleven headers are present, prepares a temporary
 * table through Delete, and passes each table from the reader to Insert. Insert normalizes column
 * names and cell values, then hands the table and a header-to-field map to d. Progress and errors
 * go out through TaskCallBack and CloseProgressBar, and ImportSum carries the row total across
 * files; the remaining methods build prompt-topped lists for period and table selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBModel._02DataStandard.WebStoreDataHandle.JD;
using OBDAL._02DataStandard.WebStoreDataHandle.JD;
using System.Data;
using CommonLib;
using OBDAL;
using OBSystem2014.Core.Entity;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.SELECTOR;

namespace PELTEZO._02DataStandard.WebStoreDataHandle.JD
{
    public class BLL_BookImport_JD : BLL_OB<MD_BookImport_JD, DAL_BookImport_JD>
    {
        /// <summary>
        /// 显示进度
        /// </summary>
        /// <param name="msg"></param>
        public delegate void ShowProgressHanlder(string msg);

        /// <summary>
        /// Invoked without a null check throughout ImportData, so it must be set before importing.
        /// It receives every progress and result message.
        /// </summary>
        public ShowProgressHanlder TaskCallBack;

        /// <summary>
        /// Called from ImportData's catch with the file number and error text, so it must also be
        /// set before an import can fail.
        /// </summary>
        public ShowProgressHanlder CloseProgressBar;

        ///<summary>
        ///导入总条目
        ///</summary>
        public int ImportSum;

       
        /// <summary>
        /// 当前期数信息
        /// </summary>
        /// <returns></returns>
        public DataTable DaTaTableInsertNewRow(DataTable dt, string value, string text)
        {
            // Builds a placeholder row: "-1" in the value column, the prompt text in the text
            // column and empty strings elsewhere, so every other column must accept an empty
            // string. The row goes to index 0 of the same table, which is also returned.
            DataRow dr = dt.NewRow();
            if (dt != null)
            {
                foreach (DataColumn c in dt.Columns)
                {
                    if (c.ColumnName == value.Trim())
                    {
                        dr[value] = "-1";
                    }
                    else if (c.ColumnName == text.Trim())
                    {
                        dr[text] = "---请选择---";
                    }
                    else
                    {
                        dr[c.ColumnName] = "";
                    }
                }
                dt.Rows.InsertAt(dr, 0);
            }
            return dt;
        }

        /// <summary> 
        /// 查询某个平台的所有对应的期数信息
        /// </summary> 
        public DataTable GetDataTableQiShu(MD_BookImport_JD t)
        {
            // Turns the table-name list from QuerySourceTSATableList into ID and name pairs.
            // CmdType is set on the caller's model t, not on MD.
            DataTable dtTemp = new DataTable();
            t.CmdType = OBSystem2014.Core.Entity.EnumCmdType.QuerySourceTSATableList;
            DataTable dt = d.GetDataTable(t);
            dtTemp.Columns.Add(new DataColumn("Table_ID", typeof(int)));
            dtTemp.Columns.Add(new DataColumn("Table_Name", typeof(string)));
            foreach (DataRow row in dt.Rows)
            {
                DataRow _dr = dtTemp.NewRow();
                // The fixed table-name prefix is cut off and the rest is stored in both columns.
                // Table_ID is an int column, so the remainder must convert to a number: the prefix
                // followed by 12 gives 12.
                _dr["Table_ID"] = row["TABLE_NAME"].ToString().Replace("OB_BookImport_JD_", "");
                _dr["Table_Name"] = row["TABLE_NAME"].ToString().Replace("OB_BookImport_JD_", "");
                dtTemp.Rows.Add(_dr);
            }
            dtTemp.Copy();
            //排序
            DataView dataview = dtTemp.DefaultView;
            // Sorting on the int column orders numerically, so 12 comes before 9.
            dataview.Sort = "Table_ID DESC";
            DataTable tabletemp = dataview.ToTable();
            // The -1 prompt row is added after sorting so it stays first.
            DataRow dr = tabletemp.NewRow();
            dr["Table_ID"] = "-1";
            dr["Table_Name"] = "---请选择期数---";
            //插入新行                  
            tabletemp.Rows.InsertAt(dr, 0);
            return tabletemp;
        }

        /// <summary>
        /// 插入数据到数据库
        /// </summary>
        public int Insert(DataTable td, string tableNameext, ref string msg)
        {
            DataColumn dataColumn;
            for (int j = 0; j < td.Columns.Count; j++)
            {
                dataColumn = td.Columns[j];
                // Column names are lower-cased and lose their spaces, as in the field check, so the
                // lookups below and the keys in DicInsertHeadMap match whatever the sheet used.
                dataColumn.ColumnName = dataColumn.ColumnName.ToLower().Trim().Replace(" ", "");
            }
            try
            {
                int i = 0;
                String _value = string.Empty;
                for (i = 0; i <= td.Rows.Count - 1; i++)
                {
                    _value = string.Empty;
                    // Every column read below must exist or indexing throws; the all-fields check
                    // in ImportData guards this. Item numbers become half-width text and are cut
                    // to 30 characters.
                    if (!DBNull.Value.Equals(td.Rows[i]["商品编号"]))
                    {
                        _value = StringUtil.CharToHalf(td.Rows[i]["商品编号"].ToString().Trim());
                        td.Rows[i]["商品编号"] = _value.Length > 30 ? _value.Substring(0, 30) : _value;
                    }

                    _value = StringUtil.CharToHalf(td.Rows[i]["isbn书号"].ToString().Trim());
                    // The test for a capital E reads the cell before half-width conversion, so a
                    // full-width E does not trigger GetDigit.
                    if (td.Rows[i]["isbn书号"].ToString().Contains("E"))
                    {
                        td.Rows[i]["isbn书号"] = GlbFuncIntf.GetDigit(_value.Trim());
                    }
                    // The value is cut to 20 characters before formatting.
                    td.Rows[i]["isbn书号"] = td.Rows[i]["isbn书号"].ToString().Trim().Length > 20 ? td.Rows[i]["isbn书号"].ToString().Trim().Substring(0, 20) : td.Rows[i]["isbn书号"].ToString().Trim();
                    string result = string.IsNullOrEmpty(td.Rows[i]["isbn书号"].ToString().Trim()) ? "" : BookCommonProcess.FormatISBN(td.Rows[i]["isbn书号"].ToString().Trim(), true);
                    // The formatted result replaces the cell only when it is non-empty and lacks
                    // the 非书 marker; otherwise the cut raw value stays.
                    if (!string.IsNullOrEmpty(result) && !result.Contains("非书"))
                    {
                        td.Rows[i]["isbn书号"] = result.Length > 20 ? result.Substring(0, 20) : result;
                    }
                    // Both price columns follow the same rule. Half-width text that parses as a
                    // decimal is stored as that number, and text that fails, such as "12元", is set
                    // to null; DBNull cells are left as they are.
                    if (!DBNull.Value.Equals(td.Rows[i]["定价"]))
                    {
                        _value = StringUtil.CharToHalf(td.Rows[i]["定价"].ToString().Trim());
                        decimal PriceData;
                        PriceData = 0;
                        if (decimal.TryParse(_value, out PriceData))
                        {
                            td.Rows[i]["定价"] = PriceData;
                        }
                        else
                        {
                            td.Rows[i]["定价"] = null;
                        }
                    }
                    if (!DBNull.Value.Equals(td.Rows[i]["售价"]))
                    {
                        _value = StringUtil.CharToHalf(td.Rows[i]["售价"].ToString().Trim());
                        decimal PriceData;
                        PriceData = 0;
                        if (decimal.TryParse(_value, out PriceData))
                        {
                            td.Rows[i]["售价"] = PriceData;
                        }
                        else
                        {
                            td.Rows[i]["售价"] = null;
                        }
                    }
                    // A DBNull store number is set to null; any other value becomes trimmed
                    // half-width text.
                    td.Rows[i]["商家编号"] = DBNull.Value.Equals(td.Rows[i]["商家编号"]) ? null : StringUtil.CharToHalf(td.Rows[i]["商家编号"].ToString().Trim());
                    //销量 
                    td.Rows[i]["销量"] = StringUtil.CharToHalf(td.Rows[i]["销量"].ToString().Trim());
                    // The link is rebuilt from the trimmed item number for every row, whatever the
                    // sheet held.
                    td.Rows[i]["链接"] = "http://item.jd.com/" + td.Rows[i]["商品编号"].ToString().Trim() + ".html";
                    // Counts written with the ten-thousand unit are expanded: "3万" becomes 30000.
                    // "1.5万" fails int parsing and stays as the text "1.5万".
                    if (!DBNull.Value.Equals(td.Rows[i]["销量"]) && td.Rows[i]["销量"].ToString().Contains("万"))
                    {
                        string ResultStr = td.Rows[i]["销量"].ToString().Replace("万", "").Trim();
                        int tenThousands = 0;
                        if (int.TryParse(ResultStr, out tenThousands))
                        {
                            td.Rows[i]["销量"] = tenThousands * 10000;
                        }
                    }
                    // Category, product name and store name are cut to 50, 400 and 300 characters;
                    // the name is cut only after special-character replacement.
                    _value = td.Rows[i]["二级分类"].ToString().Trim();
                    td.Rows[i]["二级分类"] = _value.Length > 50 ? _value.Substring(0, 50) : _value;

                    //替换商品名称中特殊符号
                    _value = td.Rows[i]["商品名称"].ToString().Trim();
                    string outValue = StringUtil.ReplaceSpecialCharInHtml(_value);
                    td.Rows[i]["商品名称"] = outValue.Length > 400 ? outValue.Substring(0, 400) : outValue;

                    _value = td.Rows[i]["商家名称"].ToString().Trim();
                    td.Rows[i]["商家名称"] = _value.Length > 300 ? _value.Substring(0, 300) : _value;
                }
            }
            catch (Exception e1)
            {
                throw e1;
            }

            // Maps the normalized sheet headers to model field names for d.Insert. The publisher
            // column is mapped but not changed by the loop above.
            Dictionary<string, string> DicInsertHeadMap = new Dictionary<string, string>();
            #region 全部字段映射关系
            DicInsertHeadMap.Add("商品编号", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.BookID);
            DicInsertHeadMap.Add("商品名称", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.BookName);
            DicInsertHeadMap.Add("isbn书号", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.Isbn);
            DicInsertHeadMap.Add("定价", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.Price);
            DicInsertHeadMap.Add("售价", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.DiscountPrice);
            DicInsertHeadMap.Add("商家编号", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.StoreID);
            DicInsertHeadMap.Add("商家名称", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.StoreName);
            DicInsertHeadMap.Add("销量", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.SaleMonth);
            DicInsertHeadMap.Add("出版社", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.PublishName);
            DicInsertHeadMap.Add("链接", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.Link);
            DicInsertHeadMap.Add("二级分类", OBModel._02DataStandard.WebStoreDataHandle.JD.MD_BookImport_JD.Field.KindName);
            #endregion

            // ImportData treats a -1 result as a failed batch and 1 as success; any other value
            // makes it show msg instead of the row count.
            return d.Insert(td, tableNameext, DicInsertHeadMap, out msg);
        }

        public override int Delete(MD_BookImport_JD t)
        {
            // ImportData sets CmdType first and then sends its CreateTempTable and DeleteTsaBook
            // commands through this override.
            return d.Delete(t);
        }

        /// <summary>
        /// 期数
        /// </summary>
        /// <returns></returns>
        public DataTable InitPeriodList()
        {
            DataTable dtPeriodTmp = new DataTable();
            dtPeriodTmp.Columns.Add(new DataColumn("Period_ID", typeof(string)));
            dtPeriodTmp.Columns.Add(new DataColumn("Period_Name", typeof(string)));
            String period = string.Empty;
            // The -1 prompt row is placed first, ahead of the period rows.
            DataRow Tdr = dtPeriodTmp.NewRow();
            Tdr["Period_ID"] = "-1";
            Tdr["Period_Name"] = "---请选择期数---";
            dtPeriodTmp.Rows.InsertAt(Tdr, 0);
            // The first loop adds twelve yyyyMM periods counting back from next month: run in
            // March, the first is April and the twelfth is May of the previous year.
            DateTime PeriodYearDate = DateTime.Now.AddMonths(1);
            for (int i = 0; i < 12; i++)
            {
                period = PeriodYearDate.ToString("yyyyMM");
                DataRow dr = dtPeriodTmp.NewRow();
                dr["Period_ID"] = period;
                dr["Period_Name"] = period;
                dtPeriodTmp.Rows.Add(dr);
                PeriodYearDate = PeriodYearDate.AddMonths(-1);
            }
            PeriodYearDate = new DateTime(3017, 12, 1);
            for (int i = 0; i < 12; i++)
            {
                period = PeriodYearDate.ToString("yyyyMM");
                DataRow dr = dtPeriodTmp.NewRow();
                dr["Period_ID"] = period;
                dr["Period_Name"] = period;
                dtPeriodTmp.Rows.Add(dr);
                PeriodYearDate = PeriodYearDate.AddMonths(-1);
            }
            return dtPeriodTmp;
        }

        /// <summary>
        /// 验证字段
        /// </summary>
        /// <param name="fields">字段表</param>
        /// <returns></returns>
        public bool CheckHaveFieldNameRow(List<string> fields)
        {
            // True once any one of the eleven names equals a header after lower-casing and
            // trimming. Inner spaces are kept here, unlike the all-fields check below.
            bool found = false;
            foreach (var fld in "商品编号,商品名称,isbn书号,定价,售价,商家编号,商家名称,销量,出版社,链接,二级分类".ToLower().Split(',').ToList())
            {
                if (fields.Exists(f =>
                {
                    if (f.ToLower().Trim() != fld)
                        return false;
                    else
                        return true;
                }))
                {
                    found = true;
                    break;
                }
            }
            return found;
        }
        /// <summary>
        /// 验证字段：所有字段都存在才通过
        /// </summary>
        /// <param name="fields">字段表</param>
        /// <returns></returns>
        public bool CheckHaveFieldNameRowMsg(List<string> fields, out string missingFields)
        {
            // All eleven names are required, including the link column that Insert overwrites.
            // Headers match after lower-casing, trimming and dropping spaces, so "ISBN 书号" counts
            // as isbn书号. Missing names come back comma-joined with no trailing comma.
            missingFields = "";
            bool isOk = true;
            foreach (string fld in "商品编号,商品名称,isbn书号,定价,售价,商家编号,商家名称,销量,出版社,链接,二级分类".ToLower().Split(',').ToList())
            {
                if (!(fields.Exists(f =>
                {
                    if (f.ToLower().Trim().Replace(" ", "") != fld)
                        return false;
                    else
                        return true;
                })))
                {
                    missingFields += fld + ",";
                    isOk = false;
                }
            }
            missingFields = missingFields.Trim(new char[] { ',' });
            return isOk;
        }


        /// <summary>
        /// md must be an MD_BookImport_JD; any other object leaves MD null and the next line
        /// throws. The local MD hides the class member, so ImportData works on the passed model.
        /// </summary>
        public void BatchImportData(object md)
        {
            var MD = md as MD_BookImport_JD;
            // StartFileTime is the base for the total-time message shown after the last file.
            MD.StartFileTime = DateTime.Now;
            if (MD.FileNumSum > 0)
            {
                // Files are numbered from 1, and only file 1 sets IsDeleteData. The first failing
                // file ends the loop, which leaves later files unimported and drops the exception
                // here.
                for (int i = 1; i < MD.FileNumSum + 1; i++)
                {
                    try
                    {
                        MD.IsDeleteData = i == 1;
                        MD.CurrentFileNum = i;
                        ImportData(MD);
                    }
                    catch (Exception) { break; }
                }
            }
        }
        /// <summary>
        /// 导入数据
        /// </summary>
        public void ImportData(MD_BookImport_JD MD)
        {
            try
            {
                MD.Operator = BLL_GlbFunc.UserInfo.userName;
                DateTime _startTime = DateTime.Now;
                // CurrentFileNum is 1-based, so file 1 reads FilePath[0].
                IFileReader reader = ReaderSelector.SelectReader(MD.FilePath[MD.CurrentFileNum - 1]);
                reader.CheckFieldValid = this.CheckHaveFieldNameRow;
                TaskCallBack("第" + MD.CurrentFileNum + "个文件正在校验字段信息……");
                List<string> FieldList = reader.GetFieldList(0);
                string missingFields = "";
                // A missing header throws, so the outer catch reports it through CloseProgressBar
                // and rethrows.
                if (!(CheckHaveFieldNameRowMsg(FieldList, out missingFields)))
                {
                    TaskCallBack("进度显示");
                    throw new Exception($"缺少字段：{missingFields}，请检查!");
                }
                TaskCallBack("正在读取第" + MD.CurrentFileNum + "个数据文件信息……");
                // Before reading, MaxID is reset and a CreateTempTable command is sent through
                // Delete.
                MD.MaxID = 0;
                MD.CmdType = EnumCmdType.CreateTempTable;
                Delete(MD);
                int RowIndex = 0;
                String msg = string.Empty;
                reader.ReadData(0, (dtRet, isOver) =>
                {
                    
                    int tmpRet = 0;
                    try
                    {
                        tmpRet = Insert(dtRet, MD.TablenNameExt, ref msg);
                    }
                    catch (Exception e1)
                    {
                        // Insert errors are rewrapped with the number of rows already done. At
                        // this point RowIndex counts only the rows of earlier tables.
                        throw new Exception($"插入数据库时出错,已执行完{RowIndex}条数据,具体信息：" + e1.Message);
                    }
                    // A -1 result forces the end-of-import branch, which sends DeleteTsaBook
                    // through Delete and then throws.
                    if (tmpRet == -1)
                        isOver = true;
                    RowIndex += dtRet.Rows.Count;
                    TaskCallBack("已导入：" + RowIndex);
                    dtRet.Rows.Clear();
                    dtRet.Dispose();
                    if (isOver)
                    {
                        if (tmpRet == -1)
                        {
                            MD.CmdType = EnumCmdType.DeleteTsaBook;
                            Delete(MD);
                            TaskCallBack("导入失败,数据批量插入数据库时失败,请重新导入.");
                            throw new Exception("数据插入数据库时失败");
                        }
                        TimeSpan _ts = DateTime.Now - _startTime;
                        // ImportSum is only ever added to in this class, so it keeps counting
                        // across files and across calls on the same instance.
                        ImportSum += RowIndex;
                        // Seconds print with F0, so 12.6 shows as 13. When Insert did not return
                        // 1, the msg from d is shown instead.
                        TaskCallBack(tmpRet == 1 ? "第" + MD.CurrentFileNum + "个文件导入" + RowIndex + "条，耗时：" + _ts.TotalSeconds.ToString("F0") + " 秒," + (MD.FileNumSum == MD.CurrentFileNum ? "" : "开始准备导入第" + (MD.CurrentFileNum + 1) + "个文件") : msg);
                        GC.Collect();
                        if (MD.FileNumSum == MD.CurrentFileNum)
                        {
                            // StartFileTime is set in BatchImportData, so calling ImportData
                            // directly needs it set first.
                            TimeSpan _ts1 = DateTime.Now - MD.StartFileTime;
                            TaskCallBack(tmpRet == 1 ? "成功导入" + ImportSum + "条，总耗时：" + _ts1.TotalSeconds.ToString("F0") + " 秒" : msg);
                        }
                    }
                });
            }
            catch (Exception ex)
            {
                // Reports the failing file number and reason, then rethrows with the message only.
                CloseProgressBar($"第{MD.CurrentFileNum}个文件导入出错.{ex.Message}");
                throw new Exception(ex.Message);
            }
        }
    }
}
