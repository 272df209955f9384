using System.Data;
using System.Data.SQLite;
using OBModel._05NewBookStandard.StandardOnline;

namespace OBDAL._05NewBookStandard.StandardOnline
{
    /// <summary>
    /// The books of an automatic standardisation run: the books without proposals yet, gathered in the
    /// session's temp table Tmp_AutoStandardBook, read in pages of 10000 by BookID; their proposals go
    /// to Std_AutoStandardInfo.
    /// </summary>
    public class DAL_ExportToStandardOnline : DAL_OB<MD_ExportToStandardOnline>
    {
        public void InitBookToAutoStandard()
        {
            DAL_GlbVar.ExecuteNonQuery(@"CREATE TEMP TABLE IF NOT EXISTS Tmp_AutoStandardBook (BookID INTEGER PRIMARY KEY);
                DELETE FROM Tmp_AutoStandardBook;
                INSERT INTO Tmp_AutoStandardBook SELECT BookID FROM OB_BookInfo WHERE BookID NOT IN (SELECT BookID FROM Std_AutoStandardInfo)");
        }

        public int GetBookCount()
        {
            return (int)DAL_GlbVar.Scalar("SELECT COUNT(*) FROM Tmp_AutoStandardBook", null);
        }

        public override DataTable GetDataTable(MD_ExportToStandardOnline md)
        {
            switch (md.CmdType)
            {
                case 9: // the next page of books after MinBookID
                    return DAL_GlbVar.GetDataTable(@"SELECT b.BookID, b.ISBN, b.Price, b.Title, b.Kind, b.SeriesTitle, b.BookVersion, b.BookBindingID,
                        b.Title_E, b.Editor, b.PlanningEditor, b.KindSale, b.ThemeWord
                        FROM Tmp_AutoStandardBook t JOIN OB_BookInfo b ON b.BookID = t.BookID
                        WHERE t.BookID > @MinBookID ORDER BY t.BookID LIMIT 10000", md);
            }
            return base.GetDataTable(md);
        }

        /// <summary>Adds the proposals (BookID, ISBN, Price, Title, FieldName, OldValue, NewValue) in one transaction.</summary>
        public void InsertToAutoStandardInfo(DataTable proposals)
        {
            using (SQLiteTransaction tran = DAL_GlbVar.Conn.BeginTransaction())
            {
                foreach (DataRow row in proposals.Rows)
                    DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO Std_AutoStandardInfo (BookID, ISBN, Price, Title, FieldName, OldValue, NewValue)
                        VALUES (@BookID, @ISBN, @Price, @Title, @FieldName, @OldValue, @NewValue)", new
                    {
                        BookID = row["BookID"], ISBN = row["ISBN"], Price = row["Price"], Title = row["Title"],
                        FieldName = row["FieldName"], OldValue = row["OldValue"], NewValue = row["NewValue"]
                    });
                tran.Commit();
            }
        }
    }
}
