// Stand-in for the maker's CommonLib.ExcelWrapper: reading the first sheet of an Excel file row by
// row (the header as row 0), over NPOI. Written from its callers.
using System.Data;
using System.IO;
using NPOI.SS.UserModel;

namespace CommonLib
{
    /// <summary>The number of rows of the sheet, the header included.</summary>
    public delegate void delLineCount(uint rowCount);
    /// <summary>One row (null where the row is empty); false stops the reading.</summary>
    public delegate bool delReadRow2003(int rowIndex, Net.SourceForge.Koogra.Excel.Row row);
    /// <summary>One row, columns Column1, Column2, …, DBNull for an empty cell; false stops the reading.</summary>
    public delegate bool delReadDataRow(int rowIndex, DataRow row);
    /// <summary>The reading has ended (a caller may pass none).</summary>
    public delegate void delProgressEnd();

    public static class ExcelWrapper
    {
        /// <summary>The cell's text as Excel shows it ("" where there is no cell); formula: its formula, or the same text.</summary>
        public static string GetWorksheetRowCellString(Net.SourceForge.Koogra.Excel.Worksheet sheet, uint row, uint col, ref string formula)
        {
            Net.SourceForge.Koogra.Excel.Row r = sheet.Rows[row];
            Net.SourceForge.Koogra.Excel.Cell cell = r == null ? null : r.Cells[col];
            string text = cell == null ? "" : cell.FormattedValue();
            formula = cell != null && cell.NpoiCell.CellType == CellType.Formula ? cell.NpoiCell.CellFormula : text;
            return text;
        }

        /// <summary>The cell's value as Excel shows it; "" where the row or the cell is not there.</summary>
        public static string GetWorksheetRowCellString(Net.SourceForge.Koogra.Excel.Worksheet ws, uint row, uint col)
        {
            string formula = "";
            return GetWorksheetRowCellString(ws, row, col, ref formula);
        }

        private static ISheet FirstSheet(string fileName, out IFormulaEvaluator evaluator)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = WorkbookFactory.Create(fs);
            evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            return book.GetSheetAt(0);
        }

        /// <summary>An .xls file (Koogra rows).</summary>
        public static void ReadExcel2003Data(string fileName, delLineCount lineCount, delReadRow2003 readRow, delProgressEnd progressEnd)
        {
            IFormulaEvaluator evaluator;
            ISheet sheet = FirstSheet(fileName, out evaluator);
            lineCount((uint)(sheet.LastRowNum + 1));
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (!readRow(r, row == null ? null : new Net.SourceForge.Koogra.Excel.Row(row, evaluator)))
                    break;
            }
            if (progressEnd != null)
                progressEnd();
        }

        /// <summary>An .xlsx file (DataRows of the values as Excel shows them).</summary>
        public static void ReadExcel2007Data(string fileName, delLineCount lineCount, delReadDataRow readRow, delProgressEnd progressEnd)
        {
            IFormulaEvaluator evaluator;
            ISheet sheet = FirstSheet(fileName, out evaluator);
            DataFormatter formatter = new DataFormatter();
            DataTable dt = new DataTable(sheet.SheetName);
            int width = 0;
            for (int r = 0; r <= sheet.LastRowNum; r++)
                if (sheet.GetRow(r) != null)
                    width = System.Math.Max(width, sheet.GetRow(r).LastCellNum);
            for (int c = 0; c < width; c++)
                dt.Columns.Add("Column" + (c + 1), typeof(string));
            lineCount((uint)(sheet.LastRowNum + 1));
            for (int r = 0; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                DataRow dr = dt.NewRow();
                for (int c = 0; row != null && c < dt.Columns.Count; c++)
                {
                    string value = formatter.FormatCellValue(row.GetCell(c), evaluator);
                    if (value != "")
                        dr[c] = value;
                }
                if (!readRow(r, dr))
                    break;
            }
            if (progressEnd != null)
                progressEnd();
        }
    }
}
