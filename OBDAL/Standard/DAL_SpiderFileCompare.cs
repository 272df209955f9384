using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;

namespace OBDAL.Standard
{
    public class DAL_SpiderFileCompare
    {
        /// <summary>
        /// Writes the rows into OBSpiderFileCompare in one transaction, as a bulk copy does: each row of the
        /// mapping names a column of the data (SourceColumn) and the table's column it fills (DestinationColumn).
        /// </summary>
        public static void WriteToServer(DataTable data, DataTable mapping)
        {
            List<DataRow> maps = mapping.Rows.Cast<DataRow>().Where(m => data.Columns.Contains(m["SourceColumn"].ToString())).ToList();
            if (maps.Count == 0)
                return;
            string sql = "INSERT INTO OBSpiderFileCompare (" + string.Join(", ", maps.Select(m => "[" + m["DestinationColumn"] + "]"))
                + ") VALUES (" + string.Join(", ", maps.Select((m, i) => "@p" + i)) + ")";
            using (SQLiteTransaction tran = DAL_GlbVar.Conn.BeginTransaction())
            using (SQLiteCommand cmd = new SQLiteCommand(sql, DAL_GlbVar.Conn, tran))
            {
                foreach (DataRow row in data.Rows)
                {
                    cmd.Parameters.Clear();
                    for (int i = 0; i < maps.Count; i++)
                        cmd.Parameters.AddWithValue("@p" + i, row[maps[i]["SourceColumn"].ToString()]);
                    cmd.ExecuteNonQuery();
                }
                tran.Commit();
            }
        }
    }
}
