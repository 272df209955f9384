/*
 * Reads spreadsheet-like files (XLS, XLSX, CSV, DBF) through a parser chosen from the file name
 * and turns each row into one import record. InitParameter in the base class calls InitCfg, which
 * builds FieldsOBSet from the file's headings, so it must run before Reader. Reader then gets
 * batches of rows from the parser callback. Each row is copied into FieldsValue and Line by column
 * name and handed to the base class's InsertOneRecord. Buffered inserts are flushed once the
 * parser signals its last batch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    //导入文件读取器
    public class ReaderForOther : ReaderSkeleton
    {
        #region 导入关联的基类
        public override List<string> GetTableFields(string fileName)
        {
            CommonLib.StructuredDataFileParser.CORE.IFileReader fileReader =
                CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(fileName);
            fileReader.CheckFieldValid =
                new CommonLib.StructuredDataFileParser.CORE.HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
            return fileReader.GetFieldList(0);
        }
        #endregion

        #region 读记录
        /// <summary>
        /// Values are taken in FieldsOBSet order, so FieldsValue[i] matches SortID i only when the
        /// map has no missing columns.
        /// </summary>
        private void GetFields(DataRow dr)
        {
            // Both are reset per row so values from the previous row cannot leak into this one.
            this.FieldsValue.Clear();
            this.Line = "";
            StringBuilder sLine = new StringBuilder(this.Line);
            foreach (OBFieldSet ofs in this.FieldsOBSet)
            {
                // Map entries whose column is absent are skipped, shifting later values left.
                if (dr.Table.Columns.Contains(ofs.FieldSale))
                {
                    string field = dr[ofs.FieldSale].ToString();
                    // Line breaks inside a cell are removed, so "ab\r\ncd" becomes "abcd" and Line
                    // stays on one line in the error log.
                    field = field.Replace("\r\n", "");
                    field = field.Replace("\r", "");
                    field = field.Replace("\n", "");
                    this.FieldsValue.Add(field);
                    sLine.Append(field + ",");
                }
            }
            // Line is a comma-joined copy kept only for error logging.
            this.Line = sLine.ToString().TrimEnd(',');
        }

        public override List<string> GetSalesRoomList(string filename, string fieldname)
        {
            // Both sales-room queries throw for this reader, so callers must not use them with it.
            throw new Exception("无效调用！");
        }

        public override Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname)
        {
            throw new Exception("无效调用！");
        }

        //IO操作
        public override void Reader(string filename)
        {
            CommonLib.StructuredDataFileParser.CORE.IFileReader fileReader =
                    CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.SelectReader(filename);
            //文件的格式暂无法确定时，需传进去回调方法确认哪行是有效的标题行
            if (this.HeaderRowIndexNotSure || this.HaveTitle == false)
            {
                fileReader.CheckFieldValid =
                    new CommonLib.StructuredDataFileParser.CORE.HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
            }
            // RowCount is set before reading so the setter adds this file's data rows to the
            // engine total.
            this.RowCount = fileReader.GetTableRowCount(0);
            // RowIndex counts rows across all batches of this file and is reset for each file.
            this.RowIndex = 0;
            fileReader.ReadData(0,
                delegate(System.Data.DataTable dtRet, bool isOver)
                {
                    //解析器返回数据到此，需补充字段默认值
                    foreach (System.Data.DataRow dr in dtRet.Rows)
                    {
                        // On termination the rest of the batch is skipped, but the batch is still
                        // cleared, and on the last batch the buffer is still flushed.
                        if (this.Engine.IsTerminated)
                        {
                            break;
                        }
                        this.RowIndex++;
                        this.ReadOneRecord(dr);
                        this.Engine.Logic.FileRecordProcessing(this.RowCountForData, this.RowIndex - this.HeaderLineCount);
                    }

                    // Each batch is cleared and disposed after processing to hold memory down for
                    // large files.
                    dtRet.Rows.Clear();
                    dtRet.Dispose();
                    // Buffered inserts are flushed only after the parser reports its last batch.
                    if (isOver)
                    {
                        this.InsertOneRecord_Buufer_Complete();
                        GC.Collect();
                    }
                }
            );
        }

        private void ReadOneRecord(DataRow dr)
        {
            try
            {
                this.GetFields(dr);

                // errorid 0 runs the pre-import path, so a validation error is written through
                // InsertError instead of only raising FailCount.
                this.InsertOneRecord(0);
            }
            catch (Exception ex)
            {
                // A failing row is logged with its reason and reading continues.
                this.InsertError(ex.Message, false);
            }
        }
        #endregion

        #region base
        private void initFieldsSet()
        {
            // The map is rebuilt only when it is empty or the sales room differs from the one
            // stored by the last InitCfg.
            if (this.FieldsOBSet.Count == 0 || this.SalesRoomIDLast !=
                Convert.ToInt32(this.Engine.Logic.Md.SalesRoomID))
            {
                // The previous sales room's map is dropped, so SortID stays the column index.
                this.FieldsOBSet.Clear();
                if (this.HaveTitle)
                {
                    CommonLib.StructuredDataFileParser.CORE.IFileReader fileReader =
                        CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.
                        SelectReader(this.Engine.Logic.Md.FileName);
                    if (this.HeaderRowIndexNotSure)
                    {
                        fileReader.CheckFieldValid =
                            new CommonLib.StructuredDataFileParser.CORE.HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
                    }
                    // Headings come from the first sheet only.
                    List<string> titles = fileReader.GetFieldList(0);
                    DataTable dt = this.Engine.Paramerter.GetParameter(6);

                    //文件中取到的标题要与设定的对应，若无对应，需要设定其对应的ob系统字段
                    for (int i = 0; i < titles.Count; i++)
                    {
                        // Single quotes are doubled so a heading such as O'Neil cannot break the
                        // DataTable.Select filter.
                        DataRow[] drs = dt.Select("FieldSale='" + titles[i].Replace("'", "''") + "'");
                        if (drs.Length != 0)
                        {
                            // When several rows match one heading, only the first is used.
                            this.FieldsOBSet.Add(new OBFieldSet() { FieldOB = drs[0]["FieldOB"].ToString(), 
                                FieldSale = drs[0]["FieldSale"].ToString(), SortID = i });
                        }
                        else
                        {
                            // Unmatched headings are kept as "Other", so their cells are still
                            // read by GetFields.
                            this.FieldsOBSet.Add(new OBFieldSet()
                                { FieldOB = "Other", FieldSale = titles[i], SortID = i });
                        }
                    }
                }
                else
                {
                    //当原始文本第二行为数据行时，直接获取源数据sheet的列作为标题列
                     CommonLib.StructuredDataFileParser.CORE.IFileReader fileReader =
                        CommonLib.StructuredDataFileParser.SELECTOR.ReaderSelector.
                        SelectReader(this.Engine.Logic.Md.FileName);
                    // The file's own column names are still read here, because GetFields looks up
                    // each cell by FieldSale.
                    fileReader.CheckFieldValid =
                        new CommonLib.StructuredDataFileParser.CORE.HandlerCheckFieldValid(BLL_GlbFunc.CheckHaveFieldNameRow);
                    List<string> titles = fileReader.GetFieldList(0);

                    // Configured rows are paired with file columns by position: with configured
                    // fields A, B, C and file columns x, y, A maps to x and B to y.
                    DataTable dt = this.Engine.Paramerter.GetParameter(3);
                    int id = 0;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Configured fields past the file's last column are left unmapped.
                        if (id >= titles.Count) break;
                        this.FieldsOBSet.Add(new OBFieldSet()
                        { FieldOB = dr["FieldOB"].ToString(), FieldSale = titles[id], SortID = id });
                        id++;
                    }
                }
            }
        }

        protected override void InitCfg()
        {
            // The map is built before base.InitCfg stores the new sales room, because
            // initFieldsSet compares against the old value.
            this.initFieldsSet();
            base.InitCfg();
        }
        #endregion

        public override bool IsSupportFileType(string exname)
        {
            // The extension is compared without its dot and ignoring case: "xlsx" matches, ".xlsx"
            // does not.
            return (exname.ToUpper() == "XLS" || exname.ToUpper() == "XLSX" || exname.ToUpper() == "CSV"
                || exname.ToUpper() == "DBF");
        }
    }
}
