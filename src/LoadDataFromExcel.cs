/*
 * Reads the first worksheet of an .xls workbook through the Koogra Excel library. GetHeader
 * returns row 0 as column captions and reports the last row index as the row count. LoadData then
 * passes rows 1 through that index to the row callback, one row at a time. Every row is read to
 * the width of row 0.
 */
using System;
using System.Runtime.Remoting;
using Net.SourceForge.Koogra.Excel;

namespace PELTEZO
{
    /// <summary>
    /// 将数据文件载入到内存
    /// </summary>
    public class LoadDataFromExcel : ILoadDataIntf
    {
        ///<summary>
        ///excel文件对象
        ///</summary>
        private Workbook mExcel;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="filename">文件名及路径</param>
        public LoadDataFromExcel(string filename)
        {
            // Checked here so a missing file fails with this message rather than inside the
            // workbook parser.
            if (!System.IO.File.Exists(filename))
            {
                throw new Exception("文件不存在");
            }
            mExcel = new Workbook(filename);
        }

        /// <summary>
        /// 读取工作表中指定行的数据
        /// </summary>
        /// <returns>行数据</returns>
        private object[] getRowData(Worksheet ws, int rowindex, bool isheader)
        {
            // Returns null only for an index past MaxRow + 1.
            if (rowindex > ws.Rows.MaxRow + 1)
            {
                return null;
            }
            // Width comes from the header row, e.g. MaxCol 4 gives 5 entries; cells to the right
            // of it are never read.
            object[] rowdata = new object[ws.Rows[0].Cells.MaxCol + 1];
            for (uint i = 0; i <= ws.Rows[0].Cells.MaxCol; i++)
            {
                // A cell that throws while being read leaves its entry null and skips the
                // duplicate check.
                try
                {
                    if (ws.Rows[(uint)rowindex].Cells[i] == null)
                    {
                        rowdata[i] = "";
                    }
                    else
                    {
                        rowdata[i] = ws.Rows[(uint)rowindex].Cells[i].Value;
                    }
                }
                catch { continue; }

                //检查相同列名，对于批量操作时，存在可能性。
                if (isheader)
                {
                    // Only for the header: each caption is compared as text with earlier ones, and
                    // a second "ISBN" column throws. Null entries are not compared.
                    for (int j = 0; j < i; j++)
                    {
                        if (rowdata[j] != null && rowdata[i] != null && (rowdata[j].ToString() == rowdata[i].ToString()))
                        {
                            throw new Exception("有重复的列【" + rowdata[j].ToString() + "】");
                        }
                    }
                }
            }
            return rowdata;
        }

        /// <summary>
        /// 获取工作表中的首行
        /// </summary>
        /// <returns>首行</returns>
        public object[] GetHeader(out int rowcount)
        {
            rowcount = 0;
            // MaxRow 0 means the sheet holds at most the header row, so there is nothing to
            // import.
            if (mExcel.Sheets[0].Rows.MaxRow == 0)
            {
                throw new Exception("Excel表格中没有数据！");
            }
            // Rows start at 0, so MaxRow 10 means data rows 1 to 10 and a count of 10. The last
            // row index then equals the count, which the import's last-row check relies on.
            rowcount = (int)mExcel.Sheets[0].Rows.MaxRow;
            return getRowData(mExcel.Sheets[0], 0, true);
        }

        /// <summary>
        /// 将工作表中的数据载入到内存，载入到内存
        /// </summary>
        public void LoadData(delProcessRowData func, delLogInfo funclog)
        {
            // A null callback makes the call do nothing.
            if (func == null)
            {
                return;
            }
            Worksheet ws = mExcel.Sheets[0];
            uint rowCount = ws.Rows.MaxRow;
            for (uint rowindex = 1; rowindex <= ws.Rows.MaxRow; rowindex++)
            {
                // Every call gets the same total, so the callback can recognize the final row.
                func((int)rowindex, (int)rowCount, getRowData(ws, (int)rowindex, false) ,funclog);
            }
        }
    }
}
