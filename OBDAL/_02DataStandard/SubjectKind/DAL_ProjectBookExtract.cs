/*
 * Copies a project's books into a new extraction task, with the temp table and the mExtractID
 * field carrying state from one call to the next. GetDataTable 1 must run before Insert 2, because
 * Insert 2 reads only the temp table. Insert 1 must also run before Insert 2, which files its rows
 * under the ID that the last Insert 1 stored on this instance.
 */
using System.Data;
using OBModel._02DataStandard.SubjectKind;

namespace OBDAL._02DataStandard.SubjectKind
{
    /// <summary>
    /// An extraction task: the project's books are taken into the temp table Tmp_ProjectBookExtract
    /// (GetDataTable 1), the task made (Insert 1), the books copied into it batch by batch (Insert 2),
    /// the temp rows removed (Delete 1).
    /// </summary>
    public class DAL_ProjectBookExtract : DAL_OB<MD_ProjectBookExtract>
    {
        /// <summary>The task Insert 1 made.</summary>
        private long mExtractID;

        public override DataTable GetDataTable(MD_ProjectBookExtract md)
        {
            switch (md.CmdType)
            {
                case 1:
                    // Emptying the table before filling it lets it be refilled on each run, since
                    // it lasts for the connection's life. A BookID listed twice in
                    // ProjectBookKindInfo breaks the primary key and fails the insert.
                    DAL_GlbVar.ExecuteNonQuery("CREATE TEMP TABLE IF NOT EXISTS Tmp_ProjectBookExtract (BookID INT PRIMARY KEY, ProKindID TEXT); DELETE FROM temp.Tmp_ProjectBookExtract;"
                        + " INSERT INTO temp.Tmp_ProjectBookExtract SELECT BookID, ProKindID FROM ProjectBookKindInfo", md);
                    return DAL_GlbVar.GetDataTable("SELECT BookID FROM temp.Tmp_ProjectBookExtract ORDER BY BookID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_ProjectBookExtract md)
        {
            switch (md.CmdType)
            {
                case 1:
                    int count = DAL_GlbVar.ExecuteNonQuery("INSERT INTO ProjectBookExtract (Operator, ExtractTime, BookCount) VALUES (@Operator, datetime('now', 'localtime'), @BookCount)",
                        new { Operator = DAL_GlbVar.UserInfo == null ? null : DAL_GlbVar.UserInfo.userName, BookCount = md.Buffer.Rows.Count });
                    // This is read straight after the insert on the same connection, so it holds
                    // this task's ID until the next Insert 1 replaces it.
                    mExtractID = DAL_GlbVar.Conn.LastInsertRowId;
                    return count;
                case 2: // the books of BookIDs with their kind and data
                    // BookIDs such as 5,9,12 becomes the JSON array [5,9,12] for json_each. IDs
                    // not in the temp table are skipped, and books missing from OB_BookInfo are
                    // kept with null ISBN, Title and Price.
                    return DAL_GlbVar.ExecuteNonQuery("INSERT INTO ProjectBookExtractDetail (ExtractID, BookID, ProKindID, ISBN, Title, Price)"
                        + " SELECT @ExtractID, t.BookID, t.ProKindID, b.ISBN, b.Title, b.Price FROM temp.Tmp_ProjectBookExtract t LEFT JOIN OB_BookInfo b ON b.BookID = t.BookID"
                        + " WHERE t.BookID IN (SELECT value FROM json_each('[' || @BookIDs || ']'))", new { ExtractID = mExtractID, md.BookIDs });
            }
            return base.Insert(md);
        }

        public override int Delete(MD_ProjectBookExtract md)
        {
            switch (md.CmdType)
            {
                case 1:
                    // This empties the temp table but keeps it, so the next GetDataTable 1 fills
                    // the same table again.
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM temp.Tmp_ProjectBookExtract", md);
            }
            return base.Delete(md);
        }
    }
}
