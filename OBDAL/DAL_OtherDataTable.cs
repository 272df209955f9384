using System.Data;
using System.Data.SQLite;

namespace OBDAL
{
    /// <summary>
    /// The named extra data sets of GetOtherDataTable: the rows of the table (or view) tn whose columns
    /// named in parms hold the values that follow them (name, value, name, value, …).
    /// </summary>
    internal static class DAL_OtherDataTable
    {
        internal static DataTable Get(string tn, string[] parms)
        {
            parms = parms ?? new string[0];
            string sql = "SELECT * FROM [" + tn.Replace("]", "]]") + "] WHERE 1=1";
            for (int i = 0; i + 1 < parms.Length; i += 2)
                sql += " AND [" + parms[i].Replace("]", "]]") + "] = @p" + i;
            using (SQLiteCommand cmd = DAL_GlbVar.Command(sql, null))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
            {
                for (int i = 0; i + 1 < parms.Length; i += 2)
                    cmd.Parameters["@p" + i].Value = parms[i + 1];
                DataTable table = new DataTable(tn);
                adapter.Fill(table);
                return table;
            }
        }
    }
}
