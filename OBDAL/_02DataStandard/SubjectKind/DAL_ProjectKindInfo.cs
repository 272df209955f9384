/*
 * Reads and imports the kinds in ProjectKindInfo. GetDataTable adds a lookup by both ID and name.
 * InsertExcelData writes every row of a sheet inside one transaction and sums what each statement
 * reports.
 */
using System.Data;
using System.Data.SQLite;
using OBModel._02DataStandard.SubjectKind;

namespace OBDAL._02DataStandard.SubjectKind
{
    public class DAL_ProjectKindInfo : DAL_OB<MD_ProjectKindInfo>
    {
        public override DataTable GetDataTable(MD_ProjectKindInfo md)
        {
            switch (md.CmdType)
            {
                case 2: // the kind of that ID and name
                    // Both fields must match, so an ID stored under another name yields an empty
                    // table.
                    return DAL_GlbVar.GetDataTable("SELECT * FROM ProjectKindInfo WHERE KindID = @KindID AND KindName = @KindName", md);
            }
            return base.GetDataTable(md);
        }

        /// <summary>CmdType 4: the kinds of md.ImportData, a kind already there replaced by the file's.</summary>
        public int InsertExcelData(MD_ProjectKindInfo md)
        {
            int count = 0;
            using (SQLiteTransaction tran = DAL_GlbVar.Conn.BeginTransaction())
            {
                foreach (DataRow dr in md.ImportData.Rows)
                    count += DAL_GlbVar.ExecuteNonQuery("INSERT OR REPLACE INTO ProjectKindInfo (KindID, KindName, ParentKindID, ParentKindName) VALUES (@KindID, @KindName, @ParentKindID, @ParentKindName)",
                        new { KindID = dr["分类ID"], KindName = dr["分类名称"], ParentKindID = dr["上级分类ID"], ParentKindName = dr["上级分类名称"] });
                // Commit is reached only after every row, so an exception skips it and the
                // transaction is disposed uncommitted.
                tran.Commit();
            }
            return count;
        }
    }
}
