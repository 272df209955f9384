using System.Data;
using System.Data.SQLite;
using System.Linq;
using OBModel;

namespace OBDAL
{
    /// <summary>A list of book IDs in the table named after the model (column OB_BookID).</summary>
    public class DAL_HighNumBook<T> : DAL_OB<T> where T : MD_HighSaleNumBook
    {
        public override object Scalar(T md)
        {
            switch (md.CmdType)
            {
                case 1: // the book exists
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE BookID = @BookID", md);
                case 2: // the book is in the list
                    return DAL_GlbVar.Scalar("SELECT 1 FROM " + TableName + " WHERE OB_BookID = @BookID", md);
            }
            return base.Scalar(md);
        }

        public override int Insert(T md)
        {
            switch (md.CmdType)
            {
                case 3: // the IDs of the rows (the column named OB_BookID, case and spaces aside) not in the list yet; the rows added
                    DataColumn col = md.ImportData.Columns.Cast<DataColumn>().First(c => c.ColumnName.ToLower().Replace(" ", "") == "ob_bookid");
                    int count = 0;
                    using (SQLiteTransaction tr = DAL_GlbVar.Conn.BeginTransaction())
                    {
                        foreach (DataRow row in md.ImportData.Rows)
                            count += DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO " + TableName + " (OB_BookID) VALUES (@id)", new { id = row[col].ToString().Trim() });
                        tr.Commit();
                    }
                    return count;
            }
            return base.Insert(md);
        }
    }

    public class DAL_HighSaleNumBook : DAL_HighNumBook<MD_HighSaleNumBook>
    {
    }
}
