/*
 * Reads sales records from .xls or .xlsx sheets through ExcelWrapper callbacks rather than SQL
 * queries. InitCfg clears IsDeleteInserted and loads FieldsOBSet from configuration tables instead
 * of the file header. Reader then hands ExcelWrapper a row-count callback, a per-row handler and
 * the buffer completion method. Each row handler keeps only rows whose room and sale date columns
 * equal the current ones, runs the Scalar data check for the row's error ID, and inserts the
 * values taken from column 5 onward. The three lookup methods that the database readers support
 * throw here.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonLib;
using Net.SourceForge.Koogra.Excel;
using PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Core;

namespace PELTEZO._01DataTecDtp.SaleDataHandle.PreImport.Reader
{
    /// <summary>
    /// Excel文件读取
    /// </summary>
    public class ReaderForExcel : ReaderSkeleton
    {
        /// <summary>
        /// Loads FieldsOBSet from configuration and skips the work when it is already filled for
        /// the same sales room. When the first row of parameter table 2 names a TXT file type, the
        /// fields of table 3 are taken in row order. Otherwise table 19 from Engine.Logic.Parameter
        /// is used, falling back to table 6 of Engine.Paramerter when it has no rows. SortID is
        /// each entry's position in its source table.
        /// </summary>
        private void initFieldsSet()
        {
            if (FieldsOBSet.Count > 0 && SalesRoomIDLast == Convert.ToInt32(Engine.Logic.Md.SalesRoomID)) return;
            // The previous sales room's fields are dropped before the new ones are read.
            FieldsOBSet.Clear();
            DataTable dtFileType = Engine.Paramerter.GetParameter(2); ;

            if (dtFileType != null && dtFileType.Rows.Count > 0)
            {
                if (dtFileType.Rows[0]["FileExt"].ToString().ToUpper() == "TXT")//文本类型
                {
                    DataTable dtField = Engine.Paramerter.GetParameter(3);

                    int j = 0;
                    foreach (DataRow dr in dtField.Rows)
                    {
                        FieldsOBSet.Add(new OBFieldSet() { FieldOB = dr["FieldOB"].ToString(), FieldSale = dr["FieldSale"].ToString(), SortID = j });
                        j++;
                    }
                }
                else
                {
                    //有项目的就取项目的字段，否则取默认字段配置
                    DataTable dtField = Engine.Logic.Parameter.GetParameter(19);
                    for (int i = 0; i < dtField.Rows.Count; i++)
                    {
                        FieldsOBSet.Add(new OBFieldSet() { FieldOB = dtField.Rows[i]["FieldOB"].ToString(), FieldSale = dtField.Rows[i]["FieldSale"].ToString(), SortID = i });
                    }
                    if (FieldsOBSet.Count < 1)
                    {
                        dtField = Engine.Paramerter.GetParameter(6);
                        int k = 0;
                        foreach (DataRow dr in dtField.Rows)
                        {
                            FieldsOBSet.Add(new OBFieldSet() { FieldOB = dr["FieldOB"].ToString(), FieldSale = dr["FieldSale"].ToString(), SortID = k });
                            k++;
                        }
                    }
                }
            }
            else
            {
                // When no file-type configuration is found, the message is set and FieldsOBSet
                // stays empty.
                Engine.Ret.SetMessage(4, "未找到字段配置！");
            }
        }

        /// <summary>
        /// 初始化配置
        /// </summary>
        protected override void InitCfg()
        {
            // IsDeleteInserted is reset on every InitCfg call, before the fields are loaded and
            // before the base setup.
            Engine.IsDeleteInserted = false;
            initFieldsSet();
            base.InitCfg();            
        }

        /// <summary>
        /// 是否支持的文件类型
        /// </summary>
        /// <param name="exname"></param>
        /// <returns></returns>
        public override bool IsSupportFileType(string exname)
        {
            return exname.ToUpper() == "XLS" || exname.ToUpper() == "XLSX";
        }

        /// <summary>
        /// 读取记录数
        /// </summary>
        /// <param name="rowcount"></param>
        private void ReadRowCount(uint rowcount)
        {
            // ExcelWrapper calls this with the sheet's row count. HeaderLineCount of 1 is what the
            // row handlers subtract from RowIndex when reporting progress.
            HeaderLineCount = 1;
            RowCount = (int)rowcount;
        }

        /// <summary>
        /// 获取销售室ID值列表(有重复)
        /// </summary>
        /// <returns></returns>
        public override List<string> GetSalesRoomList(string filename, string fieldname)
        {
            // This reader has no query access to single fields, so this and the two lookups below
            // always throw; they are meant only for the database readers.
            throw new Exception("无效调用！");            
        }

        /// <summary>
        /// 获取以分组的销售室ID及销售室记录数
        /// </summary>
        /// <returns></returns>
        public override Dictionary<string, int> GetSalesRoomCountList(string filename, string fieldname)
        {
            throw new Exception("无效调用！");   
        }

        /// <summary>
        /// 获取表字段信息
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public override List<string> GetTableFields(string fileName)
        {
            throw new Exception("无效调用！");   
        }

        /// <summary>
        /// 获取一行中的所有字段值
        /// </summary>
        /// <param name="row"></param>
        private void GetFieldsValue(Net.SourceForge.Koogra.Excel.Row row)
        {
            // Takes one value per FieldsOBSet entry from consecutive cells starting at column
            // index 5, so with 3 fields, cells 5, 6 and 7 are read. Columns 0 to 2 hold the error
            // ID, sales room and sale date that the row handlers check. Missing cells give empty
            // strings, and line breaks are removed.
            FieldsValue.Clear();
            for (int i = 5; i <= FieldsOBSet.Count + 4; i++)
            {
                string strField = getCellFormattedValue(row, (uint)i);
                FieldsValue.Add(strField.Replace("\r\n", "").Replace("\r", "").Replace("\n", ""));//去除回车                
            }
        }
        private void GetFieldsValue(DataRow row)
        {
            // Uses the same column range for .xlsx rows. DBNull becomes an empty string and other
            // values use ToString, so the text follows the value's type in the DataRow rather than
            // the cell's display format.
            FieldsValue.Clear();
            for (int i = 5; i <= FieldsOBSet.Count + 4; i++)
            {
                string strField;
                if (row[i] == DBNull.Value)
                {
                    strField = "";
                }
                else
                {
                    strField = row[i].ToString();
                }
                FieldsValue.Add(strField.Replace("\r\n", "").Replace("\r", "").Replace("\n", ""));//去除回车                
            }
        }


        /// <summary>
        /// 按格式获取单元格中的值
        /// </summary>
        /// <param name="row"></param>
        /// <param name="cellIndex"></param>
        /// <returns></returns>
        private string getCellFormattedValue(Row row,uint cellIndex)
        {
            // Returns the cell text as the sheet formats it, through FormattedValue. It returns an
            // empty string for a null row, an index past MaxCol or an empty cell, so callers can
            // compare the result without null checks.
            string result = "";
            if(row==null)return result ;

            if (row.Cells.MaxCol < cellIndex) 
                return result;
            

            if (row.Cells[cellIndex] == null) 
                return result;
            result = row.Cells[cellIndex].FormattedValue();
            return result;
        }
        

        /// <summary>
        /// 读取行(2003)
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool ReadRow2003(int rowindex, Net.SourceForge.Koogra.Excel.Row row)
        {
            // Handles one .xls row per callback, and RowIndex counts every row including the
            // header. The report at the tenth row gives the progress bar an early update. The
            // value returned to ExcelWrapper is !IsTerminated.
            RowIndex++;
            if (RowIndex == 10)
                Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);//20130510 按记录数计算进度条
            // Room and date are compared as text with SalesRoomID and SaleDate.ToString(), so a
            // date cell must be formatted exactly like that string. A mismatch returns true at
            // once, without a progress report or termination check.
            if (RowIndex >= 2)//工作表，第一行为字段
            {
                //判断每行记录的销售室Excel中第一条记录的销售室和业务类型
                if (getCellFormattedValue(row, 1) != Engine.Logic.Md.SalesRoomID.ToString()) return true;
                if (getCellFormattedValue(row, 2) != Engine.Logic.Md.SaleDate.ToString()) return true;
                //*****判断结束
            }
            // Only rows past the header with a non-blank column 0 are processed; column 0 is
            // parsed as the error ID, with 0 as the default when it is not an integer.
            if (RowIndex > HeaderLineCount && getCellFormattedValue(row, 0) != "")
            {
                Engine.Logic.Md.CmdType = OBSystem2014.Core.Common.Public_C.ECmdEditType.Insert;
                Engine.Logic.Md.intErrorID = GlbFuncIntf.GetIntByObj(getCellFormattedValue(row, 0), 0);
                // The row is inserted only when the Scalar data process returns 1; otherwise only
                // progress is reported.
                if (Engine.Logic.Parameter.DataProcess(EDataProcessType.Scalar) != 1)//添加销售记录时处理业务
                {
                    Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);
                    return !Engine.IsTerminated;
                }

                // Values are taken from column 5 onward and inserted under the row's error ID.
                GetFieldsValue(row);
                InsertOneRecord(Engine.Logic.Md.intErrorID);
                Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);
            }
            return !Engine.IsTerminated;
        }

        /// <summary>
        /// 读取行(2007)
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private bool ReadDataRow(int rowindex, DataRow row)
        {
            // Follows the same flow as ReadRow2003 for .xlsx rows delivered as DataRow, comparing
            // values through ToString instead of the formatted cell text.
            RowIndex++;
            if (RowIndex == 10)
                Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);
            // As in the 2003 path, every data row whose room or sale date differs from the current
            // ones is skipped.
            if (RowIndex >= 2)//工作表，第一行为字段
            {
                //判断每行记录的销售室Excel中第一条记录的销售室和业务类型
                if (row[1].ToString() != Engine.Logic.Md.SalesRoomID.ToString()) return true;
                if (row[2].ToString() != Engine.Logic.Md.SaleDate.ToString()) return true;
                //*****判断结束
            }
            // A row is processed only when column 0, read as the error ID, is not blank, as in the
            // 2003 path.
            if (RowIndex > HeaderLineCount && row[0].ToString() != "")
            {
                Engine.Logic.Md.CmdType = OBSystem2014.Core.Common.Public_C.ECmdEditType.Insert;
                Engine.Logic.Md.intErrorID = GlbFuncIntf.GetIntByObj(row[0].ToString(), 0);
                if (Engine.Logic.Parameter.DataProcess(EDataProcessType.Scalar) != 1)//添加销售记录时处理业务
                {
                    Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);
                    return !Engine.IsTerminated;
                }
                GetFieldsValue(row);
                InsertOneRecord(Engine.Logic.Md.intErrorID); 
                Engine.Logic.FileRecordProcessing(RowCountForData, RowIndex - HeaderLineCount);
            }
            return !Engine.IsTerminated;
        }

        /// <summary>
        /// 阅读
        /// </summary>
        /// <param name="filename"></param>
        public override void Reader(string filename)
        {
            // Chooses the parser by file extension, ignoring case; any other extension reads
            // nothing. Both paths receive ReadRowCount for the total, a per-row handler, and
            // InsertOneRecord_Buufer_Complete as the end callback.
            if (filename.ToLower().EndsWith("xls"))
                ExcelWrapper.ReadExcel2003Data(filename, 
                    new delLineCount(ReadRowCount), 
                    new delReadRow2003(ReadRow2003), 
                    new delProgressEnd(InsertOneRecord_Buufer_Complete));
            else if (filename.ToLower().EndsWith("xlsx"))
                ExcelWrapper.ReadExcel2007Data(filename, 
                    new delLineCount(ReadRowCount), 
                    new delReadDataRow(ReadDataRow), 
                    new delProgressEnd(InsertOneRecord_Buufer_Complete));            
        }
    }
}
