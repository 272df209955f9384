// Stand-in for the maker's CommonLib.StructuredDataFileParser writers: writing a DataTable into a
// structured data file. Only the Access (.mdb) writer is called; it works through the ACE OLE DB
// provider and ADOX, which exist on Windows only. Written from its callers.
using System;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonLib.StructuredDataFileParser.CORE;
using CommonLib.StructuredDataFileParser.WRITER;

namespace CommonLib.StructuredDataFileParser.CORE
{
    /// <summary>The writer WriterSelector hands out for a file type.</summary>
    public interface IFileWriter
    {
        /// <summary>Adds the rows to the table tableName of the file dir/fileName (with the type's extension), making both where missing.</summary>
        void WriteFile(string tableName, string fileName, DataTable dt, string dir);
    }
}

namespace CommonLib.StructuredDataFileParser.SELECTOR
{
    public static class WriterSelector
    {
        /// <summary>The writer for the file type (its extension without the dot).</summary>
        public static IFileWriter SelectWriter(string ext)
        {
            switch (ext.TrimStart('.').ToLowerInvariant())
            {
                case "mdb":
                    return new MdbWriter();
            }
            throw new NotSupportedException("不支持的文件类型：" + ext);
        }
    }
}

namespace CommonLib.StructuredDataFileParser.WRITER
{
    /// <summary>An Access .mdb file: made through ADOX, the table made with a memo column a field, the rows added through OleDb.</summary>
    public class MdbWriter : IFileWriter
    {
        public void WriteFile(string tableName, string fileName, DataTable dt, string dir)
        {
            string conStr = "provider=microsoft.ace.oledb.12.0;data source=" + Path.Combine(dir, fileName + ".mdb");
            if (!File.Exists(Path.Combine(dir, fileName + ".mdb")))
            {
                Type catalog = Type.GetTypeFromProgID("ADOX.Catalog");
                if (catalog == null)
                    throw new NotSupportedException("ADOX.Catalog (Access Database Engine) is not installed");
                object cat = Activator.CreateInstance(catalog);
                object con = catalog.InvokeMember("Create", BindingFlags.InvokeMethod, null, cat, new object[] { conStr });
                con.GetType().InvokeMember("Close", BindingFlags.InvokeMethod, null, con, null);
            }
            using (OleDbConnection conn = new OleDbConnection(conStr))
            {
                conn.Open();
                string[] cols = dt.Columns.Cast<DataColumn>().Select(c => "[" + c.ColumnName.Replace("]", "") + "]").ToArray();
                if (conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, new object[] { null, null, tableName, "TABLE" }).Rows.Count == 0)
                    new OleDbCommand("CREATE TABLE [" + tableName + "] (" + string.Join(", ", cols.Select(c => c + " MEMO")) + ")", conn).ExecuteNonQuery();
                using (OleDbTransaction tran = conn.BeginTransaction())
                {
                    OleDbCommand cmd = new OleDbCommand("INSERT INTO [" + tableName + "] (" + string.Join(", ", cols) + ") VALUES ("
                        + string.Join(", ", cols.Select(c => "?")) + ")", conn, tran);
                    foreach (DataColumn c in dt.Columns)
                        cmd.Parameters.Add(new OleDbParameter { OleDbType = OleDbType.LongVarWChar });
                    foreach (DataRow dr in dt.Rows)
                    {
                        for (int i = 0; i < cols.Length; i++)
                            cmd.Parameters[i].Value = dr[i];
                        cmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
            }
        }
    }
}
