using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using OBModel._02DataStandard.WebStoreDataHandle.JD;
using OBSystem2014.Core.Entity;

namespace OBDAL._02DataStandard.WebStoreDataHandle.JD
{
    /// <summary>The JD web-store data of a period in its own table OB_BookImport_JD_&lt;period&gt;.</summary>
    public class DAL_BookImport_JD : DAL_OB<MD_BookImport_JD>
    {
        private const string Prefix = "OB_BookImport_JD_";

        /// <summary>The import CreateTempTable set up last: its operator signs the rows Insert adds.</summary>
        private MD_BookImport_JD mImport;

        private static string PeriodTable(string tableExt)
        {
            return "\"" + (Prefix + tableExt).Replace("\"", "\"\"") + "\"";
        }

        public override DataTable GetDataTable(MD_BookImport_JD md)
        {
            switch (md.CmdType)
            {
                case EnumCmdType.QuerySourceTSATableList: // the period tables
                    return DAL_GlbVar.GetDataTable("SELECT name AS TABLE_NAME FROM sqlite_master WHERE type = 'table' AND name LIKE 'OB\\_BookImport\\_JD\\_%' ESCAPE '\\' ORDER BY name", md);
            }
            return base.GetDataTable(md);
        }

        public override int Delete(MD_BookImport_JD md)
        {
            string table = PeriodTable(md.TablenNameExt);
            switch (md.CmdType)
            {
                case EnumCmdType.CreateTempTable: // the period's table, emptied where IsDeleteData; MaxID its last row before the file
                    DAL_GlbVar.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + table + " (ID INTEGER PRIMARY KEY, BookID TEXT, BookName TEXT, Isbn TEXT, Price REAL, DiscountPrice REAL,"
                        + " StoreID TEXT, StoreName TEXT, SaleMonth INT, PublishName TEXT, Link TEXT, KindName TEXT, Operator TEXT, InputTime TEXT)", md);
                    int count = md.IsDeleteData ? DAL_GlbVar.ExecuteNonQuery("DELETE FROM " + table, md) : 0;
                    md.MaxID = (int)DAL_GlbVar.Scalar("SELECT IFNULL(MAX(ID), 0) FROM " + table, md);
                    mImport = md;
                    return count;
                case EnumCmdType.DeleteTsaBook: // the rows of the current file
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM " + table + " WHERE ID > @MaxID", md);
            }
            return base.Delete(md);
        }

        /// <summary>
        /// The rows of td into the period's table, the sheet's columns (the keys of fields) into the
        /// table's (its values), all or none: 1 where done, 0 with msg where td has no row, -1 with msg
        /// where the database refused them.
        /// </summary>
        public int Insert(DataTable td, string tableExt, Dictionary<string, string> fields, out string msg)
        {
            msg = "";
            if (td.Rows.Count == 0)
            {
                msg = "文件中没有数据";
                return 0;
            }
            string sql = "INSERT INTO " + PeriodTable(tableExt) + " (" + string.Join(", ", fields.Values) + ", Operator, InputTime) VALUES ("
                + string.Join(", ", fields.Values.Select(f => "@" + f)) + ", @Operator, datetime('now', 'localtime'))";
            SQLiteTransaction tran = DAL_GlbVar.Conn.BeginTransaction();
            try
            {
                using (SQLiteCommand cmd = DAL_GlbVar.Command(sql, new { Operator = mImport == null ? null : mImport.Operator }))
                {
                    foreach (DataRow dr in td.Rows)
                    {
                        foreach (KeyValuePair<string, string> f in fields)
                            cmd.Parameters["@" + f.Value].Value = dr[f.Key];
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
                return 1;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                msg = ex.Message;
                return -1;
            }
            finally
            {
                tran.Dispose();
            }
        }
    }
}
