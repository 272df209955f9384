using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Book and store business at src/ root (issue 19).</summary>
    public class BookStoreTests : TestDb
    {
        private static void Sql(string sql)
        {
            BLL_GlbFunc.ExecuteNonQuery(sql);
        }

        private static object Cell(string sql)
        {
            DataTable t = BLL_GlbFunc.TestGetTable(sql);
            return t.Rows.Count == 0 ? null : t.Rows[0][0];
        }

        /// <summary>An .xls file of text cells, the first row its header.</summary>
        private string Xls(string name, params string[][] rows)
        {
            string file = Path.Combine(Dir, name);
            IWorkbook book = new HSSFWorkbook();
            ISheet sheet = book.CreateSheet("Sheet1");
            for (int r = 0; r < rows.Length; r++)
            {
                IRow row = sheet.CreateRow(r);
                for (int c = 0; c < rows[r].Length; c++)
                    row.CreateCell(c).SetCellValue(rows[r][c]);
            }
            using (FileStream fs = File.Create(file))
                book.Write(fs);
            return file;
        }

        [Fact]
        public void DealerSpreadsheetGivesBooksTheirDealersThenGoesIntoTheHistory()
        {
            Sql("INSERT INTO OB_BookInfo (BookID, ISBN, Price, Writer) VALUES (1, '9787532212345', 25.5, NULL), (2, '9787020000001', 30, '甲')");
            string file = Xls("dealer.xls",
                new[] { "ISBN", "书名", "定价", "作者", "书商ID" },
                new[] { "978-7-5322-1234-5", "书一", "25.5", "张三", "7" },
                new[] { "7-02-000000-1", "书二", "30", "李四", "" },
                new[] { "9780000000000", "无书", "10", "", "3" },
                new[] { "abc", "坏号", "10", "", "3" });
            BLL_BookDealerImport bll = new BLL_BookDealerImport();
            int progress = 0;
            bll.ImportExcelData(file, (cur, max) => progress++);
            Assert.Equal(5, progress);
            Assert.Equal(1, bll.IntDealerIDEquals0);

            int imported, author, noBook;
            bll.DoImport(out imported, out author, out noBook);
            Assert.Equal(new[] { 1, 1, 1 }, new[] { imported, author, noBook });
            Assert.Equal(7, Convert.ToInt32(Cell("SELECT DealerID FROM OB_BookDealer WHERE BookID = 1")));
            Assert.Equal("张三", Cell("SELECT Writer FROM OB_BookInfo WHERE BookID = 1"));
            Assert.Equal("甲", Cell("SELECT Writer FROM OB_BookInfo WHERE BookID = 2"));

            BLL_BookDealerHistory history = new BLL_BookDealerHistory();
            int num;
            history.ImportHistory(out num);
            Assert.Equal(1, num);
            history.ImportHistory(out num);
            Assert.Equal(0, num);
        }
    }
}
