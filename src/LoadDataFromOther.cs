/*
 * Reads the first table (index 0) of xlsx, Access, csv, dbf and similar files through the
 * CommonLib reader chosen for the file name. GetHeader caches the table's row count and field
 * list. LoadData streams table 0 in batches and numbers rows from 1, so GetHeader must run first
 * to size each row array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Data;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.SELECTOR;

namespace PELTEZO
{
    /// <summary>
    /// 将数据文件载入到内存，当前支持xls、xlsx、mdb、accdb、db等数据库格式
    /// </summary>
    public class LoadDataFromOther : ILoadDataIntf
    {
        ///<summary>
        ///文件对象
        ///</summary>
        private IFileReader reader;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filename">文件名及路径</param>
        public LoadDataFromOther(string filename)
        {
            if (!System.IO.File.Exists(filename))
            {
                throw new Exception("文件不存在");
            }

            // The reader is chosen from the file name by ReaderSelector.
            reader = ReaderSelector.SelectReader(filename);
        }

        private int RowCnt = 0;
        private List<string> fields = new List<string>();

        /// <summary>
        /// 获取工作表中的首行
        /// </summary>
        /// <returns>首行</returns>
        public object[] GetHeader(out int rowcount)
        {            
            // Cached for LoadData, which passes it as the total with every row.
            RowCnt = reader.GetTableRowCount(0);
            rowcount = RowCnt;
            fields = reader.GetFieldList(0);
            return fields.ToArray();
        }

        /// <summary>
        /// 将工作表中的数据载入到内存，载入到内存
        /// </summary>
        public void LoadData(delProcessRowData func, delLogInfo funclog)
        {
            if (func == null)
            {
                return;
            }
            // One array is reused for every row, so the callback sees its values overwritten on
            // the next call. With no earlier GetHeader, fields is empty and rows arrive as empty
            // arrays.
            object[] data = new object[fields.Count];
            int cur = 0;
            reader.ReadData(0, delegate(DataTable dt, bool isOver)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Counts across all batches, so the last row's number equals RowCnt when the
                    // reader's count is accurate.
                    cur += 1;
                    for (int j = 0; j < data.Length; j++)
                    {
                        // Values are passed as strings, and DBNull becomes "".
                        data[j] = dr[j].ToString();
                    }
                    func(cur, RowCnt, data, funclog);
                }
            });            
        }
    }
}
