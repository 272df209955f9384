using System;
using System.Data;
using OBModel.DataProcess;
using Entity = OBSystem2014.Core.Entity;

namespace OBDAL.DataProcess
{
    /// <summary>
    /// A pre-entered book (OB_PreBookInfo) entered into the library (OB_BookInfo), and its cover record
    /// (OB_BookCoverImage) with the source it came from. The checks of a cover held by another book of the
    /// same ISBN look at the first such book.
    /// </summary>
    public class DAL_DataEnterDetail : DAL_OB<MD_DataEnterDetail>
    {
        private const string OtherCovers = @" FROM OB_BookCoverImage c JOIN OB_BookInfo b ON b.BookID = c.BookID
            WHERE b.ISBN = (SELECT ISBN FROM OB_BookInfo WHERE BookID = @bookId) AND c.BookID <> @bookId ";

        public override int Insert(MD_DataEnterDetail md)
        {
            switch (md.CmdType)
            {
                case OBModel.MD.CmdType.Insert: // the book into the library: retV, and bookId becomes the new book
                    DataTable src = DAL_GlbVar.GetDataTable(@"SELECT p.ISBN, p.Title, p.Price, p.PublishName, b.publishID FROM OB_PreBookInfo p
                        LEFT JOIN BaseInfo_Publish b ON b.publishName = p.PublishName WHERE p.BookID = @bookId", md);
                    md.retV = src.Rows.Count == 0 ? 1 : src.Rows[0]["publishID"] is DBNull ? 2 : 0;
                    if (md.retV != 0)
                        return 0;
                    try
                    {
                        DataRow r = src.Rows[0];
                        DAL_GlbVar.ExecuteNonQuery("INSERT INTO OB_BookInfo (ISBN, Title, Price, PublishName, PublishID) VALUES (@ISBN, @Title, @Price, @PublishName, @publishID)",
                            new { ISBN = r["ISBN"], Title = r["Title"], Price = r["Price"], PublishName = r["PublishName"], publishID = r["publishID"] });
                        int newId = Convert.ToInt32(DAL_GlbVar.Conn.LastInsertRowId);
                        DAL_GlbVar.ExecuteNonQuery("UPDATE OB_PreBookInfo SET EnterBookID = @newId, EnterUserID = @userId WHERE BookID = @bookId", new { newId, md.userId, md.bookId });
                        md.bookId = newId;
                        return 1;
                    }
                    catch
                    {
                        md.retV = 9;
                        return 0;
                    }
                case Entity.CmdType.Insert: // the cover record: sysId is its folder, isAudit / isImport its source file and book
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_BookCoverImage (BookID, InputDate, FileName, CoverFlag, SupID, SrcSysID, SrcBookID)
                        VALUES (@bookId, @sysId, @filename, 0, @supId, @isAudit, @isImport)", md);
            }
            return base.Insert(md);
        }

        public override object Scalar(MD_DataEnterDetail md)
        {
            switch (md.CmdType)
            {
                case Entity.CmdType.ReloadImage: // covers of the book
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM OB_BookCoverImage WHERE BookID = @bookId", md);
                case Entity.CmdType.SelectRep: // covers of other books of the same ISBN
                    return DAL_GlbVar.Scalar("SELECT COUNT(*)" + OtherCovers, md);
                case Entity.CmdType.SelectRepBySrc: // the source file of such a cover
                    return DAL_GlbVar.Scalar("SELECT c.SrcSysID" + OtherCovers + "ORDER BY c.BookID LIMIT 1", md);
                case Entity.CmdType.SelectRepByBook: // the source book of such a cover
                    return DAL_GlbVar.Scalar("SELECT c.SrcBookID" + OtherCovers + "ORDER BY c.BookID LIMIT 1", md);
            }
            return base.Scalar(md);
        }
    }
}
