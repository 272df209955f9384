/*
 * Assigns project categories to books in two ways. AutoKind loads keyword rules (CmdType 3) and
 * pending books (CmdType 2), fetches each book's title and series title (CmdType 4), and saves the
 * first rule whose keyword matches (update with CmdType 1). ImportFromExcel loads the known
 * category ids (CmdType 5) and reads an .xls or .xlsx file row by row through callbacks. Those
 * callbacks fill MD.BookID and MD.ProKindID and update the book with CmdType 2. Both paths reset
 * SucessCnt and FailCnt at the start and tally them per book or row.
 */
using OBDAL._02DataStandard.SubjectKind;
using OBModel._02DataStandard.SubjectKind;
using System;
using System.Data;
using System.Linq;

namespace PELTEZO._02DataStandard.SubjectKind
{
    /// <summary>
    /// 功能描述：项目书目分类表 业务逻辑类
    /// </summary>
    public class BLL_ProjectBookKindInfo : BLL_OB<MD_ProjectBookKindInfo, DAL_ProjectBookKindInfo>
    {
        #region 分类方法
        public delegate bool CheckToContinue(int cnt);

        public delegate void ShowProgress(int cur, int max);
        /// <summary>
        /// Set by ImportFromExcel and used by updateKindFromExcel, because the Excel row callbacks
        /// carry no progress argument.
        /// </summary>
        private ShowProgress showProgress;

        /// <summary>
        /// Category rows loaded by ImportFromExcel; updateKindFromExcel checks each imported
        /// ProKindID against its KindID column.
        /// </summary>
        private DataTable mKindInfo;

        /// <summary>
        /// Row count reported as the progress maximum, excluding the header row.
        /// </summary>
        private int mCnt;

        public void AutoKind(CheckToContinue check, ShowProgress progress)
        {
            this.SucessCnt = 0;
            this.FailCnt = 0;            
            MD.CmdType = 3;
            DataTable kind = GetDataTable(MD);
            if (kind.Rows.Count < 1) return;
            MD.CmdType = 2;
            DataTable data = GetDataTable(MD);
            int max = data.Rows.Count;
            if (max < 1) return;
            // The caller sees the book count and can cancel before any update is made.
            if (!check(max)) return;
            int cur = 0;
            foreach (DataRow dr in data.Rows)
            {
                cur++;
                progress(cur, max);
                MD.BookID = dr["BookID"].ToString();
                MD.CmdType = 4;
                DataTable book = GetDataTable(MD);
                if (book.Rows.Count < 1)
                {
                    FailCnt += 1;
                    continue;
                }
                string title = book.Rows[0]["Title"].ToString();
                string seriesTitle = book.Rows[0]["SeriesTitle"].ToString();
                bool isOK = false;
                // Rules are tried in table order and the first match wins; a rule with a
                // ContainType other than 0, 1 or 2 is skipped.
                foreach (DataRow kdr in kind.Rows)
                {
                    string keyword = kdr["Keyword"].ToString();
                    int containtype = Convert.ToInt32(kdr["ContainType"]);
                    if (containtype == 0)
                        isOK = title.Contains(keyword) || seriesTitle.Contains(keyword);
                    else if (containtype == 1)
                        isOK = title.StartsWith(keyword) || seriesTitle.StartsWith(keyword);
                    else if (containtype == 2)
                        isOK = title.EndsWith(keyword) || seriesTitle.EndsWith(keyword);
                    else
                        continue;
                    if (isOK)
                    {
                        MD.ProKindID = kdr["KindID"].ToString();
                        MD.CmdType = 1;
                        UpDate(MD);
                        SucessCnt += 1;
                        break;
                    }
                }
                // A book fails when no rule matched, including when no rule had a known
                // ContainType.
                if (!isOK)
                    FailCnt += 1;
            }
        }
        #endregion

        #region 导入项目分类

        public bool ImportFromExcel(string fileName, ShowProgress progress)
        {
            SucessCnt = 0;
            FailCnt = 0;
            showProgress = progress;
            MD.CmdType = 5;
            mKindInfo = GetDataTable(MD);
            // The extension check ignores case; a file ending in neither xls nor xlsx is not read,
            // and true is returned anyway.
            if (fileName.ToLower().EndsWith("xls"))
                CommonLib.ExcelWrapper.ReadExcel2003Data(fileName,
                    new CommonLib.delLineCount(GetExcelRowCount),
                    new CommonLib.delReadRow2003(ReadRow2003),
                    null);
            else if (fileName.ToLower().EndsWith("xlsx"))
                CommonLib.ExcelWrapper.ReadExcel2007Data(fileName,
                    new CommonLib.delLineCount(GetExcelRowCount),
                    new CommonLib.delReadDataRow(ReadRow2007),
                    null );
            return true;
        }

        private void GetExcelRowCount(uint cnt)
        {
            // The reported count includes the header, so 101 lines give 100 data rows.
            mCnt = (int)cnt - 1;
        }

        private bool ReadRow2003(int rowindex, Net.SourceForge.Koogra.Excel.Row row)
        {
            // Row 0 is the header and is not imported.
            if (rowindex == 0) return true;
            MD.BookID = getCellFormattedValue(row, 0);
            MD.ProKindID =  getCellFormattedValue(row, 1);
            updateKindFromExcel(rowindex);
            return true;
        }

        private string getCellFormattedValue(Net.SourceForge.Koogra.Excel.Row row, uint cellIndex)
        {
            string value = "";
            if (row == null) return value;
            // A null row, an index past MaxCol or an empty cell yields an empty string instead of
            // an error.
            if (row.Cells.MaxCol < cellIndex) return value;
            if (row.Cells[cellIndex] == null) return value;
            value = row.Cells[cellIndex].FormattedValue();
            return value;
        }

        private bool ReadRow2007(int rowindex, DataRow row)
        {
            if (rowindex == 0) return true;
            MD.BookID = row[0] == DBNull.Value ? "" : row[0].ToString();
            MD.ProKindID = row[1] == DBNull.Value ? "" : row[1].ToString();
            updateKindFromExcel(rowindex);
            return true;
        }

        public int SucessCnt { get; set; }

        public int FailCnt { get; set; }

        private void updateKindFromExcel(int rowindex)
        {
            if (showProgress != null)
                showProgress(rowindex, mCnt);
            int bookid = 0;
            // A non-numeric book id counts as a failure and nothing is updated.
            if (!int.TryParse(MD.BookID, out bookid))
            {
                FailCnt += 1;
                return ;
            }
            // Quotes in the category id are doubled for the DataTable filter; an id missing from
            // the loaded categories is a failure.
            if (mKindInfo.Select(string.Format("KindID='{0}'", (MD.ProKindID ?? "").Replace("'", "''"))).Length < 1 )
            {
                FailCnt += 1;
                return;
            }
            MD.CmdType = 2;
            UpDate(MD);
            SucessCnt += 1;
        }
        #endregion
    }
}
