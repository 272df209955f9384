// Stand-in for Net.SourceForge.Koogra.Excel, the reader of old binary Excel files: the rows and cells
// the callers use, handing on to NPOI. Written from its callers.
using System.Collections.Generic;
using System.IO;
using NPOI.SS.UserModel;

namespace Net.SourceForge.Koogra.Excel
{
    /// <summary>A workbook read from its file.</summary>
    public class Workbook
    {
        public Workbook(string path)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = WorkbookFactory.Create(fs);
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            Sheets = new List<Worksheet>();
            for (int i = 0; i < book.NumberOfSheets; i++)
                Sheets.Add(new Worksheet(book.GetSheetAt(i), evaluator));
        }

        public List<Worksheet> Sheets { get; private set; }
    }

    public class Worksheet
    {
        public Worksheet(ISheet sheet, IFormulaEvaluator evaluator)
        {
            Rows = new RowCollection(sheet, evaluator);
        }

        public RowCollection Rows { get; private set; }
    }

    /// <summary>The rows of a worksheet by index (from 0); null where a row is not there.</summary>
    public class RowCollection
    {
        private readonly ISheet mSheet;
        private readonly IFormulaEvaluator mEvaluator;

        public RowCollection(ISheet sheet, IFormulaEvaluator evaluator)
        {
            mSheet = sheet;
            mEvaluator = evaluator;
        }

        /// <summary>The index of the last row.</summary>
        public uint MaxRow
        {
            get { return (uint)System.Math.Max(mSheet.LastRowNum, 0); }
        }

        public Row this[uint index]
        {
            get
            {
                IRow row = mSheet.GetRow((int)index);
                return row == null ? null : new Row(row, mEvaluator);
            }
        }
    }

    /// <summary>A row of a worksheet.</summary>
    public class Row
    {
        public Row(IRow row, IFormulaEvaluator evaluator)
        {
            Cells = new CellCollection(row, evaluator);
        }

        public CellCollection Cells { get; private set; }
    }

    /// <summary>The cells of a row by column index (from 0); null where a cell is not there.</summary>
    public class CellCollection
    {
        private readonly IRow mRow;
        private readonly IFormulaEvaluator mEvaluator;

        public CellCollection(IRow row, IFormulaEvaluator evaluator)
        {
            mRow = row;
            mEvaluator = evaluator;
        }

        /// <summary>The index of the last cell.</summary>
        public uint MaxCol
        {
            get { return mRow.LastCellNum > 0 ? (uint)(mRow.LastCellNum - 1) : 0; }
        }

        public Cell this[uint index]
        {
            get
            {
                ICell cell = mRow.GetCell((int)index);
                return cell == null ? null : new Cell(cell, mEvaluator);
            }
        }
    }

    public class Cell
    {
        private readonly ICell mCell;
        private readonly IFormulaEvaluator mEvaluator;

        public Cell(ICell cell, IFormulaEvaluator evaluator)
        {
            mCell = cell;
            mEvaluator = evaluator;
        }

        /// <summary>The stored value: text, a number (double), a date (DateTime) or a boolean; a formula's result; null where blank.</summary>
        public object Value
        {
            get
            {
                CellType type = mCell.CellType == CellType.Formula ? mEvaluator.EvaluateFormulaCell(mCell) : mCell.CellType;
                switch (type)
                {
                    case CellType.String: return mCell.StringCellValue;
                    case CellType.Numeric: return DateUtil.IsCellDateFormatted(mCell) ? (object)mCell.DateCellValue : mCell.NumericCellValue;
                    case CellType.Boolean: return mCell.BooleanCellValue;
                }
                return null;
            }
        }

        /// <summary>The value as Excel shows it.</summary>
        public string FormattedValue()
        {
            return new DataFormatter().FormatCellValue(mCell, mEvaluator);
        }
    }
}
