// Stand-in for the maker's CommonLib.StructuredDataFileParser: reading the sheets of a structured
// data file into DataTables. Only what its callers use so far; spreadsheets through NPOI. Written
// from its callers.
using System;
using System.Data;
using System.IO;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.READER;
using NPOI.SS.UserModel;

namespace CommonLib.StructuredDataFileParser.STRUCTEDREADER
{
    /// <summary>A reader of the tables (sheets) of a file.</summary>
    public interface IStructedReader
    {
        /// <summary>The whole table: the header row gives the column names, every value is text.</summary>
        DataTable GetData(int sheetIndex);
    }
}

namespace CommonLib.StructuredDataFileParser.CORE
{
    /// <summary>The reader ReaderSelector hands out for a file.</summary>
    public interface IFileReader : STRUCTEDREADER.IStructedReader
    {
    }
}

namespace CommonLib.StructuredDataFileParser.SELECTOR
{
    public static class ReaderSelector
    {
        /// <summary>The reader for the file, chosen by its extension.</summary>
        public static IFileReader SelectReader(string fileName)
        {
            switch (Path.GetExtension(fileName).ToLowerInvariant())
            {
                case ".xls":
                case ".xlsx":
                    return new ExcelReader(fileName);
            }
            throw new NotSupportedException("不支持的文件类型：" + fileName);
        }
    }
}

namespace CommonLib.StructuredDataFileParser.READER
{
    /// <summary>An .xls or .xlsx workbook, read with NPOI.</summary>
    public class ExcelReader : IFileReader
    {
        private readonly string mFileName;

        public ExcelReader(string fileName)
        {
            mFileName = fileName;
        }

        /// <summary>
        /// The sheet's rows below its first row, which names the columns ("Column" + number where a
        /// name is blank or repeated); cells as Excel shows them; blank rows left out.
        /// </summary>
        public DataTable GetData(int sheetIndex)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(mFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = WorkbookFactory.Create(fs);
            ISheet sheet = book.GetSheetAt(sheetIndex);
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            DataTable dt = new DataTable(sheet.SheetName);
            IRow header = sheet.GetRow(sheet.FirstRowNum);
            if (header == null)
                return dt;
            for (int c = 0; c < header.LastCellNum; c++)
            {
                string name = formatter.FormatCellValue(header.GetCell(c), evaluator).Trim();
                dt.Columns.Add(name == "" || dt.Columns.Contains(name) ? "Column" + (c + 1) : name, typeof(string));
            }
            for (int r = sheet.FirstRowNum + 1; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                object[] values = new object[dt.Columns.Count];
                bool blank = true;
                for (int c = 0; c < values.Length; c++)
                {
                    string value = formatter.FormatCellValue(row.GetCell(c), evaluator);
                    values[c] = value;
                    blank &= value.Trim() == "";
                }
                if (!blank)
                    dt.Rows.Add(values);
            }
            return dt;
        }
    }
}
