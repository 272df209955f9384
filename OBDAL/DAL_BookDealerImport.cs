using OBModel;

namespace OBDAL
{
    /// <summary>
    /// The rows of a dealer spreadsheet go into the session's temp table Tmp_BookDealerImport (it lives
    /// on the one open connection), then DoImport gives each book found by ISBN and price its dealer.
    /// </summary>
    public class DAL_BookDealerImport : DAL_OB<MD_BookDealerImport>
    {
        /// <summary>An empty temp table for a new import.</summary>
        public void CreateTempTable()
        {
            DAL_GlbVar.ExecuteNonQuery(@"CREATE TEMP TABLE IF NOT EXISTS Tmp_BookDealerImport (ISBN TEXT, ISBN12 TEXT, 定价 REAL, 书名 TEXT, 作者 TEXT, 书商ID INT, BookID INT);
                DELETE FROM Tmp_BookDealerImport");
        }

        /// <summary>One row into the temp table.</summary>
        public override int Insert(MD_BookDealerImport md)
        {
            return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO Tmp_BookDealerImport (ISBN, ISBN12, 定价, 书名, 作者, 书商ID)
                VALUES (@ISBN, @ISBN12, @定价, @书名, @作者, @书商ID)", md);
        }

        /// <summary>
        /// Finds each row's book (first 12 digits of the ISBN and the price); intNoBook: rows without one.
        /// intImport: books given their dealer (the last row of a book with a dealer ID other than 0);
        /// intAuthor: books without an author that got the row's author.
        /// </summary>
        public void DoImport(out int intImport, out int intAuthor, out int intNoBook)
        {
            DAL_GlbVar.ExecuteNonQuery(@"UPDATE Tmp_BookDealerImport SET BookID = (SELECT MIN(b.BookID) FROM OB_BookInfo b
                WHERE substr(b.ISBN, 1, 12) = Tmp_BookDealerImport.ISBN12 AND b.Price = Tmp_BookDealerImport.定价)", null);
            intNoBook = (int)DAL_GlbVar.Scalar("SELECT COUNT(*) FROM Tmp_BookDealerImport WHERE BookID IS NULL", null);
            intImport = DAL_GlbVar.ExecuteNonQuery(@"INSERT OR REPLACE INTO OB_BookDealer (BookID, DealerID, ImportTime)
                SELECT BookID, 书商ID, datetime('now', 'localtime') FROM Tmp_BookDealerImport
                WHERE rowid IN (SELECT MAX(rowid) FROM Tmp_BookDealerImport WHERE BookID IS NOT NULL AND 书商ID <> 0 GROUP BY BookID)", null);
            intAuthor = DAL_GlbVar.ExecuteNonQuery(@"UPDATE OB_BookInfo SET Writer = (SELECT t.作者 FROM Tmp_BookDealerImport t
                    WHERE t.BookID = OB_BookInfo.BookID AND IFNULL(t.作者, '') <> '' ORDER BY t.rowid DESC LIMIT 1)
                WHERE IFNULL(Writer, '') = '' AND BookID IN (SELECT BookID FROM Tmp_BookDealerImport WHERE IFNULL(作者, '') <> '')", null);
        }
    }
}
