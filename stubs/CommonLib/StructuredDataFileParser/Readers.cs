// Stand-in for the maker's CommonLib.StructuredDataFileParser: reading the sheets of a structured
// data file (xls, xlsx, txt, csv, dbf, SQLite .db, Access .mdb/.accdb) into DataTables, with the
// header row found by the caller's test. Spreadsheets through NPOI, text and dBase in plain code,
// SQLite through System.Data.SQLite, Access through OleDb (Windows only). Written from its callers.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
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
    /// <summary>True where the values of a row are the names of the columns.</summary>
    public delegate bool HandlerCheckFieldValid(List<string> rowValues);

    /// <summary>Receives the data rows part by part; isOver with the last part.</summary>
    public delegate void HandlerGetDataCallBack(DataTable dtRet, bool isOver);

    public enum EFileType { MDB, DB, TXT, XLS, XLSX, CSV, DBF }

    /// <summary>The reader ReaderSelector hands out for a file.</summary>
    public interface IFileReader : STRUCTEDREADER.IStructedReader
    {
        /// <summary>
        /// Where set, the header is the first row it accepts (none: every row is data, the columns
        /// named Column1, Column2, …); where not set, the first row. Database files name their
        /// columns themselves.
        /// </summary>
        HandlerCheckFieldValid CheckFieldValid { get; set; }

        /// <summary>The names of the columns, in the order of the data's columns.</summary>
        List<string> GetFieldList(int sheetIndex);

        /// <summary>The number of data rows (below the header).</summary>
        int GetTableRowCount(int sheetIndex);

        void ReadData(int sheetIndex, HandlerGetDataCallBack callBack);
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
                    if (FILETYPE.XLS.XLSReader.IsBiff(fileName))
                        return new FILETYPE.XLS.XLSReader(fileName);
                    return new ExcelReader(fileName);
                case ".xlsx":
                    return new ExcelReader(fileName);
                case ".txt":
                case ".csv":
                    return new TxtReader(fileName);
                case ".dbf":
                    return new DbfReader(fileName);
                case ".db":
                    return new SqliteReader(fileName);
                case ".mdb":
                case ".accdb":
                    return new AccessReader(fileName);
            }
            throw new NotSupportedException("不支持的文件类型：" + fileName);
        }
    }
}

namespace CommonLib.StructuredDataFileParser.READER
{
    /// <summary>What every reader does with the rows of a sheet as text: find the header, hand out the data.</summary>
    public abstract class FileReaderBase : IFileReader
    {
        protected readonly string mFileName;
        protected string mSheetName = "";

        protected FileReaderBase(string fileName)
        {
            mFileName = fileName;
        }

        public HandlerCheckFieldValid CheckFieldValid { get; set; }

        /// <summary>The rows of the sheet, each value as text, blank rows left out.</summary>
        protected abstract List<string[]> ReadRows(int sheetIndex);

        /// <summary>The first row names the columns, whatever CheckFieldValid says.</summary>
        protected virtual bool FixedHeader { get { return false; } }

        /// <summary>The data rows; fields: the column names ("Column" + number where a name is blank or repeated).</summary>
        private List<string[]> Split(int sheetIndex, out List<string> fields)
        {
            List<string[]> rows = ReadRows(sheetIndex);
            int header = -1;
            if (rows.Count > 0 && (FixedHeader || CheckFieldValid == null))
                header = 0;
            else
                for (int i = 0; i < rows.Count && header < 0; i++)
                    if (CheckFieldValid(rows[i].Select(v => v.Trim()).ToList()))
                        header = i;
            int width = header >= 0 ? rows[header].Length : rows.Select(r => r.Length).DefaultIfEmpty(0).Max();
            fields = new List<string>();
            for (int c = 0; c < width; c++)
            {
                string name = header >= 0 ? rows[header][c].Trim() : "";
                fields.Add(name == "" || fields.Any(f => string.Equals(f, name, StringComparison.OrdinalIgnoreCase)) ? "Column" + (c + 1) : name);
            }
            return rows.Skip(header + 1).ToList();
        }

        private DataTable NewTable(List<string> fields)
        {
            DataTable dt = new DataTable(mSheetName);
            foreach (string f in fields)
                dt.Columns.Add(f, typeof(string));
            return dt;
        }

        private static void AddRow(DataTable dt, string[] row)
        {
            object[] values = new object[dt.Columns.Count];
            for (int c = 0; c < values.Length; c++)
                values[c] = c < row.Length ? row[c] : "";
            dt.Rows.Add(values);
        }

        public List<string> GetFieldList(int sheetIndex)
        {
            List<string> fields;
            Split(sheetIndex, out fields);
            return fields;
        }

        public int GetTableRowCount(int sheetIndex)
        {
            List<string> fields;
            return Split(sheetIndex, out fields).Count;
        }

        public DataTable GetData(int sheetIndex)
        {
            List<string> fields;
            List<string[]> rows = Split(sheetIndex, out fields);
            DataTable dt = NewTable(fields);
            foreach (string[] row in rows)
                AddRow(dt, row);
            return dt;
        }

        /// <summary>The data rows in parts of 1000, the last part (perhaps empty) with isOver.</summary>
        public void ReadData(int sheetIndex, HandlerGetDataCallBack callBack)
        {
            List<string> fields;
            List<string[]> rows = Split(sheetIndex, out fields);
            int i = 0;
            do
            {
                DataTable dt = NewTable(fields);
                for (int n = 0; n < 1000 && i < rows.Count; n++, i++)
                    AddRow(dt, rows[i]);
                callBack(dt, i >= rows.Count);
            } while (i < rows.Count);
        }

        /// <summary>A table's column names, then its rows, as text.</summary>
        protected static List<string[]> TableRows(DataTable dt)
        {
            List<string[]> rows = new List<string[]> { dt.Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray() };
            foreach (DataRow dr in dt.Rows)
                rows.Add(dr.ItemArray.Select(v => Convert.ToString(v)).ToArray());
            return rows;
        }

        protected static bool IsBlank(string[] row)
        {
            return row.All(v => v.Trim() == "");
        }

        /// <summary>UTF-8 or UTF-16 where the bytes say so, otherwise GBK.</summary>
        protected static Encoding DetectEncoding(byte[] bytes)
        {
            if (bytes.Length >= 2 && (bytes[0] == 0xFF && bytes[1] == 0xFE || bytes[0] == 0xFE && bytes[1] == 0xFF))
                return bytes[0] == 0xFF ? Encoding.Unicode : Encoding.BigEndianUnicode;
            try
            {
                new UTF8Encoding(false, true).GetString(bytes);
                return Encoding.UTF8;
            }
            catch (ArgumentException)
            {
                return Encoding.GetEncoding(936);
            }
        }
    }

    /// <summary>An .xls or .xlsx workbook, read with NPOI; cells as Excel shows them.</summary>
    public class ExcelReader : FileReaderBase
    {
        public ExcelReader(string fileName) : base(fileName)
        {
        }

        protected override List<string[]> ReadRows(int sheetIndex)
        {
            IWorkbook book;
            using (FileStream fs = new FileStream(mFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                book = WorkbookFactory.Create(fs);
            ISheet sheet = book.GetSheetAt(sheetIndex);
            mSheetName = sheet.SheetName;
            DataFormatter formatter = new DataFormatter();
            IFormulaEvaluator evaluator = book.GetCreationHelper().CreateFormulaEvaluator();
            List<string[]> rows = new List<string[]>();
            for (int r = sheet.FirstRowNum; r <= sheet.LastRowNum; r++)
            {
                IRow row = sheet.GetRow(r);
                if (row == null)
                    continue;
                string[] values = new string[Math.Max((int)row.LastCellNum, 0)];
                for (int c = 0; c < values.Length; c++)
                    values[c] = formatter.FormatCellValue(row.GetCell(c), evaluator);
                if (!IsBlank(values))
                    rows.Add(values);
            }
            return rows;
        }
    }

    /// <summary>
    /// A text file (.txt, .csv): one row a line, values split at the delimiter (a .csv's comma; in a
    /// .txt the most frequent of tab, comma, '|' and ';' in its first lines), quoted values as in CSV.
    /// </summary>
    public class TxtReader : FileReaderBase
    {
        public TxtReader(string fileName) : base(fileName)
        {
        }

        protected override List<string[]> ReadRows(int sheetIndex)
        {
            byte[] bytes = File.ReadAllBytes(mFileName);
            string text;
            using (StreamReader sr = new StreamReader(new MemoryStream(bytes), DetectEncoding(bytes), true))
                text = sr.ReadToEnd();
            List<string> lines = text.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None).Where(l => l.Trim() != "").ToList();
            char delimiter = ',';
            if (!Path.GetExtension(mFileName).Equals(".csv", StringComparison.OrdinalIgnoreCase))
                delimiter = new[] { '\t', ',', '|', ';' }.OrderByDescending(d => lines.Take(10).Sum(l => l.Count(ch => ch == d))).First();
            return lines.Select(l => SplitLine(l, delimiter)).Where(r => !IsBlank(r)).ToList();
        }

        private static string[] SplitLine(string line, char delimiter)
        {
            List<string> values = new List<string>();
            StringBuilder sb = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char ch = line[i];
                if (quoted)
                {
                    if (ch == '"' && i + 1 < line.Length && line[i + 1] == '"')
                        sb.Append(line[++i]);
                    else if (ch == '"')
                        quoted = false;
                    else
                        sb.Append(ch);
                }
                else if (ch == '"' && sb.ToString().Trim() == "")
                {
                    sb.Clear();
                    quoted = true;
                }
                else if (ch == delimiter)
                {
                    values.Add(sb.ToString());
                    sb.Clear();
                }
                else
                    sb.Append(ch);
            }
            values.Add(sb.ToString());
            return values.ToArray();
        }
    }

    /// <summary>A dBase (.dbf) table: its field names, then its records not marked deleted; text in GBK.</summary>
    public class DbfReader : FileReaderBase
    {
        public DbfReader(string fileName) : base(fileName)
        {
        }

        protected override bool FixedHeader { get { return true; } }

        protected override List<string[]> ReadRows(int sheetIndex)
        {
            byte[] b = File.ReadAllBytes(mFileName);
            Encoding enc = Encoding.GetEncoding(936);
            int count = BitConverter.ToInt32(b, 4), headerLength = BitConverter.ToInt16(b, 8), recordLength = BitConverter.ToInt16(b, 10);
            List<string> names = new List<string>();
            List<int> lengths = new List<int>();
            for (int p = 32; p < headerLength && b[p] != 0x0D; p += 32)
            {
                int end = Array.IndexOf(b, (byte)0, p, 11);
                names.Add(enc.GetString(b, p, (end < 0 ? p + 11 : end) - p));
                lengths.Add(b[p + 16]);
            }
            List<string[]> rows = new List<string[]> { names.ToArray() };
            for (int r = 0; r < count; r++)
            {
                int pos = headerLength + r * recordLength;
                if (pos + recordLength > b.Length)
                    break;
                if (b[pos] == (byte)'*')
                    continue;
                pos++;
                string[] values = new string[lengths.Count];
                for (int f = 0; f < lengths.Count; pos += lengths[f], f++)
                    values[f] = enc.GetString(b, pos, lengths[f]).Trim();
                if (!IsBlank(values))
                    rows.Add(values);
            }
            return rows;
        }
    }

    /// <summary>A SQLite database file: its first table by name (not one starting with "~").</summary>
    public class SqliteReader : FileReaderBase
    {
        public SqliteReader(string fileName) : base(fileName)
        {
        }

        protected override bool FixedHeader { get { return true; } }

        protected override List<string[]> ReadRows(int sheetIndex)
        {
            using (SQLiteConnection conn = new SQLiteConnection(string.Format("Data Source={0};Version=3;", mFileName)))
            {
                conn.Open();
                DataTable tables = new DataTable();
                new SQLiteDataAdapter("SELECT name FROM sqlite_master WHERE type = 'table' AND name NOT LIKE '~%' ORDER BY name", conn).Fill(tables);
                mSheetName = tables.Rows[sheetIndex][0].ToString();
                DataTable dt = new DataTable();
                new SQLiteDataAdapter("SELECT * FROM \"" + mSheetName.Replace("\"", "\"\"") + "\"", conn).Fill(dt);
                return TableRows(dt);
            }
        }
    }

    /// <summary>An Access database (.mdb, .accdb) through the ACE OLE DB provider: its first user table.</summary>
    public class AccessReader : FileReaderBase
    {
        public AccessReader(string fileName) : base(fileName)
        {
        }

        protected override bool FixedHeader { get { return true; } }

        protected override List<string[]> ReadRows(int sheetIndex)
        {
            using (OleDbConnection conn = new OleDbConnection("provider=microsoft.ace.oledb.12.0;data source=" + mFileName))
            {
                conn.Open();
                DataTable tables = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });
                mSheetName = tables.Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"].ToString())
                    .Where(n => !n.StartsWith("~") && !n.StartsWith("MSys")).ElementAt(sheetIndex);
                DataTable dt = new DataTable();
                new OleDbDataAdapter("SELECT * FROM [" + mSheetName + "]", conn).Fill(dt);
                return TableRows(dt);
            }
        }
    }
}

namespace CommonLib.StructuredDataFileParser.FILETYPE.XLS
{
    /// <summary>A true .xls workbook (BIFF in an OLE2 compound file), the reader ReaderSelector gives for one.</summary>
    public class XLSReader : ExcelReader
    {
        public XLSReader(string fileName) : base(fileName)
        {
        }

        /// <summary>The file begins with the OLE2 signature.</summary>
        public static bool IsBiff(string fileName)
        {
            byte[] head = new byte[8];
            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                if (fs.Read(head, 0, 8) < 8)
                    return false;
            return head.SequenceEqual(new byte[] { 0xD0, 0xCF, 0x11, 0xE0, 0xA1, 0xB1, 0x1A, 0xE1 });
        }
    }
}
