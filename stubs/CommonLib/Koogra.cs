// Stand-in for Net.SourceForge.Koogra.Excel, the reader of old binary Excel files: the rows and cells
// the callers use, handing on to NPOI. Written from its callers.
using NPOI.SS.UserModel;

namespace Net.SourceForge.Koogra.Excel
{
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
