// Stand-in for Net.SourceForge.Koogra.Excel, the reader of old binary Excel files: the workbook, sheets, rows and cells
// the callers use, handing on to NPOI. Written from its callers.
using NPOI.SS.UserModel;

namespace Net.SourceForge.Koogra.Excel
{
    /// <summary>An Excel file (.xls or .xlsx), opened whole.</summary>
    public class Workbook
    {
        public Workbook(string fileName)
        {
            IWorkbook book;
            using (System.IO.FileStream fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                book = WorkbookFactory.Create(fs);
            Sheets = new SheetCollection(book);
        }

        public SheetCollection Sheets { get; private set; }
    }

    public class SheetCollection
    {
        private readonly IWorkbook mBook;

        public SheetCollection(IWorkbook book)
        {
            mBook = book;
        }

        public int Count
        {
            get { return mBook.NumberOfSheets; }
        }

        public Worksheet this[int index]
        {
            get { return new Worksheet(mBook.GetSheetAt(index), mBook.GetCreationHelper().CreateFormulaEvaluator()); }
        }
    }

    public class Worksheet
    {
        public Worksheet(ISheet sheet, IFormulaEvaluator evaluator)
        {
            Rows = new RowCollection(sheet, evaluator);
        }

        public RowCollection Rows { get; private set; }
    }

    /// <summary>The rows of a sheet by index (from 0); null where a row is not there.</summary>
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
            get { return mSheet.LastRowNum > 0 ? (uint)mSheet.LastRowNum : 0; }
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

        /// <summary>The value as Excel shows it.</summary>
        public string FormattedValue()
        {
            return new DataFormatter().FormatCellValue(mCell, mEvaluator);
        }
    }
}
