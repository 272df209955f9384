using System;
using System.Data;
using System.IO;
using System.Linq;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using PELTEZO;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Each test starts on an empty database in a fresh folder, as a caller starts.</summary>
    public abstract class TestDb : IDisposable
    {
        protected readonly string Dir = Path.Combine(Path.GetTempPath(), "ob_" + Guid.NewGuid().ToString("N"));

        protected TestDb()
        {
            Directory.CreateDirectory(Dir);
            BLL_GlbFunc.SaveDBCfg(Dir, "OB");
            Assert.Null(BLL_GlbFunc.InitMainDB());
        }

        protected static void Sql(string sql)
        {
            BLL_GlbFunc.ExecuteNonQuery(sql);
        }

        /// <summary>The rows of the query: values joined by ",", rows by " | ".</summary>
        protected static string Rows(string sql)
        {
            return string.Join(" | ", BLL_GlbFunc.TestGetTable(sql).Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray)));
        }

        /// <summary>A spreadsheet (.xls or .xlsx by its name) in the test's folder: a double is a number cell, null no cell, the rest text.</summary>
        protected string Excel(string name, params object[][] rows)
        {
            string file = Path.Combine(Dir, name);
            IWorkbook book = name.EndsWith(".xls") ? (IWorkbook)new HSSFWorkbook() : new XSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
                for (int c = 0; c < rows[r].Length; c++)
                    if (rows[r][c] is double)
                        (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue((double)rows[r][c]);
                    else if (rows[r][c] != null)
                        (sheet.GetRow(r) ?? sheet.CreateRow(r)).CreateCell(c).SetCellValue((string)rows[r][c]);
            using (FileStream fs = File.Create(file))
                book.Write(fs);
            return file;
        }

        public virtual void Dispose()
        {
            OBDAL.DAL_GlbFunc.FinalDB();
            Directory.Delete(Dir, true);
        }
    }
}
