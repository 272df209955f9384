using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using OBModel._02DataStandard.AuthorDataHandle;

namespace OBDAL._02DataStandard.AuthorDataHandle
{
    /// <summary>
    /// The books' author fields (OB_BookInfo) read in batches; their old → new values (OB_AuthorFormat) and
    /// their persons (OB_OriginalAuthor, the batch's fields kept in OB_BookInfo_AuthorInfo), buffered row by
    /// row and written together; the authors (OB_AuthorInfo) built from the persons.
    /// </summary>
    public class DAL_OriginalAuthorInfo : DAL_OB<MD_OriginalAuthorInfo>
    {
        private readonly List<object> mFormats = new List<object>();
        private readonly List<object> mPersons = new List<object>();

        public override object Scalar(MD_OriginalAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 2: // the number of books
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM OB_BookInfo", md);
            }
            return base.Scalar(md);
        }

        public override DataTable GetDataTable(MD_OriginalAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the next TopN books after MaxBookID
                    return DAL_GlbVar.GetDataTable(@"SELECT BookID, Author, Author_E, CountryID, AuthorIntroduction, Translator, TranslatorIntroduction, Illustrator
                        FROM OB_BookInfo WHERE BookID > @MaxBookID ORDER BY BookID LIMIT @TopN", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_OriginalAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // one person of a book; CopyToDB: the persons buffered
                    if (!md.CopyToDB)
                        return Buffer(mPersons, new { md.BookID, md.AuthorName, md.Author_E, md.CountryID, md.AuthorIntroduction, md.AuthorType, md.SortID });
                    return Flush(mPersons, null, md, @"INSERT INTO OB_OriginalAuthor (BookID, AuthorName, Author_E, CountryID, AuthorIntroduction, AuthorType, SortID)
                        VALUES (@BookID, @AuthorName, @Author_E, @CountryID, @AuthorIntroduction, @AuthorType, @SortID)");
                case 2: // one field's new value; CopyToDB: the values buffered, in place of the batch's books' earlier ones
                    if (!md.CopyToDB)
                        return Buffer(mFormats, new { md.BookID, md.FieldName, md.OldValue, md.NewValue, md.Remark });
                    return Flush(mFormats, "DELETE FROM OB_AuthorFormat WHERE instr(',' || @BookIDs, ',' || BookID || ',') > 0", md,
                        "INSERT INTO OB_AuthorFormat (BookID, FieldName, OldValue, NewValue, Remark) VALUES (@BookID, @FieldName, @OldValue, @NewValue, @Remark)");
                case 3: // the batch's author fields as they are split
                    return DAL_StandardAuthorInfo.EachRow(md.OB_BookInfo_AuthorInfo, @"INSERT OR REPLACE INTO OB_BookInfo_AuthorInfo (BookID, Author, Author_E, CountryID,
                        AuthorIntroduction, Translator, TranslatorIntroduction, Illustrator) VALUES (@BookID, @Author, @Author_E, @CountryID,
                        @AuthorIntroduction, @Translator, @TranslatorIntroduction, @Illustrator)");
            }
            return base.Insert(md);
        }

        private static int Buffer(List<object> rows, object row)
        {
            rows.Add(row);
            return 1;
        }

        private static int Flush(List<object> rows, string clear, MD_OriginalAuthorInfo md, string sql)
        {
            int count = 0;
            using (SQLiteTransaction tx = DAL_GlbVar.Conn.BeginTransaction())
            {
                if (clear != null)
                    DAL_GlbVar.ExecuteNonQuery(clear, md);
                foreach (object row in rows)
                    count += DAL_GlbVar.ExecuteNonQuery(sql, row);
                tx.Commit();
            }
            rows.Clear();
            return count;
        }

        public override int Update(MD_OriginalAuthorInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // an author for each name not yet known (its fields from the person with the longest introduction); the persons get their author
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_AuthorInfo (AuthorName, Author_E, CountryID, AuthorIntroduction)
                        SELECT AuthorName, Author_E, CountryID, AuthorIntroduction FROM (SELECT AuthorName, Author_E, CountryID, AuthorIntroduction,
                            MAX(LENGTH(IFNULL(AuthorIntroduction, ''))) FROM OB_OriginalAuthor
                            WHERE AuthorName NOT IN (SELECT AuthorName FROM OB_AuthorInfo WHERE AuthorName IS NOT NULL) GROUP BY AuthorName);
                        UPDATE OB_OriginalAuthor SET AuthorID = (SELECT MIN(AuthorID) FROM OB_AuthorInfo a WHERE a.AuthorName = OB_OriginalAuthor.AuthorName)", md);
                case 2: // the persons of an earlier split
                    mPersons.Clear();
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_OriginalAuthor; DELETE FROM OB_BookInfo_AuthorInfo", md);
            }
            return base.Update(md);
        }
    }
}
