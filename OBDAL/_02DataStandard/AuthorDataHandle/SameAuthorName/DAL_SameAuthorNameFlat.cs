using System;
using System.Data;
using OBModel._02DataStandard.AuthorDataHandle.SameAuthorName;

namespace OBDAL._02DataStandard.AuthorDataHandle.SameAuthorName
{
    /// <summary>
    /// The authors' sales in a period: each author's books (OB_OriginalAuthor) with their sales (OB_SaleData)
    /// gathered into the temporary table SameAuthorBookSale (the report's "bi"); the extraction runs
    /// (SameAuthorExtract) and their authors (SameAuthorExtractDetail).
    /// </summary>
    public class DAL_SameAuthorNameFlat : DAL_OB<MD_SameAuthorNameFlat>
    {
        public override int Insert(MD_SameAuthorNameFlat md)
        {
            switch (md.CmdType)
            {
                case CmdType.BMDProc: // the sales of each author's books from BeginDate to EndDate
                    return DAL_GlbVar.ExecuteNonQuery(@"DROP TABLE IF EXISTS temp.SameAuthorBookSale;
                        CREATE TEMP TABLE SameAuthorBookSale AS SELECT o.AuthorID, o.BookID, SUM(s.SaleNum) AS SaleNum, SUM(s.SaleNumList) AS SaleNumList
                        FROM (SELECT DISTINCT AuthorID, BookID FROM OB_OriginalAuthor WHERE AuthorID IS NOT NULL) o JOIN OB_SaleData s ON s.BookID = o.BookID
                        WHERE s.SaleDate BETWEEN @BeginDate AND @EndDate GROUP BY o.AuthorID, o.BookID", md);
                case CmdType.InsertSameAuthorExtractInfo: // a run: its new ID
                    DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO SameAuthorExtract (Creator, ExtractAuthorCount, ExtractTime)
                        VALUES (@creator, @extractAuthorCount, datetime('now', 'localtime'))", md);
                    md.extractId = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                    return md.extractId;
                case CmdType.InsertSameAuthor: // an author of the run
                    return DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO SameAuthorExtractDetail (ExtractID, AuthorID) VALUES (@extractId, @AuthorID)", md);
            }
            return base.Insert(md);
        }

        public override DataTable GetDataTable(MD_SameAuthorNameFlat md)
        {
            switch (md.CmdType)
            {
                case CmdType.BMD: // each author with sales in the period: books, copies and value sold
                    return DAL_GlbVar.GetDataTable(@"SELECT bi.AuthorID, a.AuthorName, COUNT(*) AS BookCount, SUM(bi.SaleNum) AS SaleNum, SUM(bi.SaleNumList) AS SaleNumList
                        FROM temp.SameAuthorBookSale bi JOIN OB_AuthorInfo a ON a.AuthorID = bi.AuthorID GROUP BY bi.AuthorID ORDER BY SaleNum DESC, bi.AuthorID", md);
            }
            return base.GetDataTable(md);
        }
    }
}
