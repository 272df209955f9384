using System;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Text.RegularExpressions;
using OBModel;

namespace OBDAL
{
    /// <summary>
    /// The DAL's global state: the settings of the main database and the one open connection of the
    /// process, with the helpers that run SQL on it. A parameter @Name is bound from the member Name
    /// of the object handed in.
    /// </summary>
    public class DAL_GlbVar
    {
        /// <summary>The folder of the database files.</summary>
        public static string MainDBServerName { get; set; }
        /// <summary>The main database; its file is &lt;MainDBServerName&gt;/&lt;MainDbName&gt;.db.</summary>
        public static string MainDbName { get; set; }
        public static MD_User UserInfo { get; set; }

        internal static SQLiteConnection Connection;

        internal static SQLiteConnection Conn
        {
            get
            {
                if (Connection == null)
                    throw new Exception("数据库未连接！");
                return Connection;
            }
        }

        public static void ExecuteNonQuery(string sql)
        {
            ExecuteNonQuery(sql, null);
        }

        internal static int ExecuteNonQuery(string sql, object args)
        {
            using (SQLiteCommand cmd = Command(sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>The first value of the first row: null where no row or NULL; an integer that fits is an Int32.</summary>
        internal static object Scalar(string sql, object args)
        {
            using (SQLiteCommand cmd = Command(sql, args))
            {
                object value = cmd.ExecuteScalar();
                if (value == null || value is DBNull)
                    return null;
                if (value is long && (long)value >= int.MinValue && (long)value <= int.MaxValue)
                    return (int)(long)value;
                return value;
            }
        }

        internal static DataTable GetDataTable(string sql, object args)
        {
            DataSet ds = GetDataSet(sql, args);
            if (ds.Tables.Count == 0)
                return new DataTable();
            DataTable table = ds.Tables[0];
            ds.Tables.Remove(table);
            return table;
        }

        /// <summary>One table for each statement of the SQL that returns rows.</summary>
        internal static DataSet GetDataSet(string sql, object args)
        {
            DataSet ds = new DataSet();
            using (SQLiteCommand cmd = Command(sql, args))
            using (SQLiteDataAdapter adapter = new SQLiteDataAdapter(cmd))
                adapter.Fill(ds);
            return ds;
        }

        internal static SQLiteCommand Command(string sql, object args)
        {
            SQLiteCommand cmd = new SQLiteCommand(sql, Conn);
            foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
            {
                if (cmd.Parameters.Contains(m.Value))
                    continue;
                cmd.Parameters.AddWithValue(m.Value, MemberValue(args, m.Groups[1].Value) ?? DBNull.Value);
            }
            return cmd;
        }

        internal static object MemberValue(object args, string name)
        {
            if (args == null)
                return null;
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase;
            PropertyInfo p = args.GetType().GetProperty(name, flags);
            if (p != null)
                return p.GetValue(args, null);
            FieldInfo f = args.GetType().GetField(name, flags);
            return f == null ? null : f.GetValue(args);
        }
    }
}
