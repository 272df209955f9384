/*
 * Manages the one SQLite connection held in DAL_GlbVar and runs the shared lookups and writes on
 * it. InitDBs records the folder and the main database name. InitMainDB then disposes any old
 * connection, opens <folder>/<name>.db, publishes it as DAL_GlbVar.Connection and runs the
 * embedded schema script. Most other methods depend on that order, since DAL_GlbVar.Conn throws
 * while no connection is open. AddDb and RemoveDb attach and detach sibling .db files on the same
 * connection. The remaining methods are thin queries whose @names are filled from the members of
 * the object passed to DAL_GlbVar.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using OBModel;
using OBSystem2014.GridCore;

namespace OBDAL
{
    /// <summary>The DAL's global functions: the connection's lifetime, attached databases and the lookups other classes share.</summary>
    public class DAL_GlbFunc
    {
        /// <summary>
        /// Builds the path of a database file in the folder MainDBServerName: folder "data" and
        /// name "Main" give "data\Main.db".
        /// </summary>
        private static string DbFile(string name)
        {
            return Path.Combine(DAL_GlbVar.MainDBServerName, name + ".db");
        }

        /// <summary>Opens the main database and creates what Schema.sql describes that it lacks.</summary>
        public static void InitMainDB()
        {
            // Disposes any earlier connection first, so a reconnect replaces it instead of leaving
            // it open.
            FinalDB();
            // System.Data.SQLite creates the file when it does not exist, so a new folder starts
            // with an empty database that the schema script then fills.
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + DbFile(DAL_GlbVar.MainDbName));
            conn.Open();
            // Published before the schema runs because DAL_GlbVar.ExecuteNonQuery reaches the
            // connection through DAL_GlbVar.Conn, which throws while Connection is null.
            DAL_GlbVar.Connection = conn;
            // The script is an embedded resource of this assembly and runs as one command; a
            // missing resource yields a null stream, and the StreamReader constructor then throws.
            using (Stream s = typeof(DAL_GlbFunc).Assembly.GetManifestResourceStream("OBDAL.Schema.sql"))
            using (StreamReader reader = new StreamReader(s))
                DAL_GlbVar.ExecuteNonQuery(reader.ReadToEnd());
        }

        /// <summary>Opens the main database in the folder; the error text, or null.</summary>
        public static string InitDBs(string datasource)
        {
            try
            {
                // Stored before opening because DbFile reads it, and kept for ReConnectDb even
                // when opening fails.
                DAL_GlbVar.MainDBServerName = datasource;
                // The name is read from the configuration only while it is unset, so later calls
                // reuse the first name.
                if (string.IsNullOrEmpty(DAL_GlbVar.MainDbName))
                    DAL_GlbVar.MainDbName = CommonLib.GlbFuncIntf.ReadCfgAsString("MainDBName");
                InitMainDB();
                return null;
            }
            catch (Exception ex)
            {
                // Any failure, from the configuration read to the schema script, comes back as its
                // message, so a null return means the database opened. After a failure Connection
                // may be null or hold the newly opened file, depending on the step that threw.
                return ex.Message;
            }
        }

        /// <summary>
        /// Reopens the main database from the stored folder and name, disposing the current
        /// connection; returns InitDBs' error text or null.
        /// </summary>
        public static string ReConnectDb()
        {
            return InitDBs(DAL_GlbVar.MainDBServerName);
        }

        public static void FinalDB()
        {
            // Repeat calls do nothing; nulling the field afterwards makes DAL_GlbVar.Conn throw
            // instead of handing out a disposed connection.
            if (DAL_GlbVar.Connection != null)
            {
                DAL_GlbVar.Connection.Dispose();
                DAL_GlbVar.Connection = null;
            }
        }

        public static void Dispose()
        {
            FinalDB();
        }

        /// <summary>Attaches &lt;DataSource&gt;/&lt;key&gt;.db under the name key, where it is not attached yet.</summary>
        public static void AddDb(string key)
        {
            if (DAL_GlbVar.GetDataTable("PRAGMA database_list", null).Select("name = '" + key.Replace("'", "''") + "'").Length == 0)
                DAL_GlbVar.ExecuteNonQuery("ATTACH DATABASE @file AS [" + key + "]", new { file = DbFile(key) });
        }

        public static void RemoveDb(string key)
        {
            // Detaches the name AddDb attached; SQLite reports an error when no database of that
            // name is attached.
            DAL_GlbVar.ExecuteNonQuery("DETACH DATABASE [" + key + "]");
        }

        /// <summary>The session's temp table Tmp_User, holding the logged-in user.</summary>
        public static void CreateTempTable(MD_User user)
        {
            // A TEMP table belongs to this connection alone, so it vanishes whenever InitMainDB
            // reopens and must be created again. DELETE before INSERT keeps exactly one row, and
            // @userID and @userName are read from the user's members by name, ignoring case.
            DAL_GlbVar.ExecuteNonQuery(@"CREATE TEMP TABLE IF NOT EXISTS Tmp_User (User_Id TEXT, User_Name TEXT);
                DELETE FROM Tmp_User; INSERT INTO Tmp_User VALUES (@userID, @userName)", user);
        }

        public static DataTable GetServerCredential()
        {
            return DAL_GlbVar.GetDataTable("SELECT ServerID, LoginName, LoginPassword FROM Sys_ServerCredential", null);
        }

        public static object Scalar(MD_OB param)
        {
            // Only CmdType 1 is handled, with the same query as DAL_FileCommit.Scalar case 1; any
            // other value returns null.
            switch (param.CmdType)
            {
                case 1: // the server folder of the book files
                    return DAL_GlbVar.Scalar("SELECT ControlValue FROM Sys_ControlInfo WHERE ControlID = 101 AND SysID = 1", null);
            }
            return null;
        }

        public static DataTable GetDataTable(MD_OB param)
        {
            switch (param.CmdType)
            {
                case 1: // the field dictionary
                    // sqlCondition is appended after WHERE 1=1 as SQL text, so it must be empty or
                    // begin with AND, e.g. " AND FieldName = 'ISBN'".
                    return DAL_GlbVar.GetDataTable("SELECT * FROM Sys_FieldInfo WHERE 1=1 " + param.sqlCondition, null);
                case 3: // the server of the type in sqlCondition
                    // Here the same sqlCondition is bound as the value of @sqlCondition, a
                    // ServerType value rather than SQL text; CmdTypes other than 1 and 3 return
                    // null.
                    return DAL_GlbVar.GetDataTable(@"SELECT Id, ServerName, InitPath, SubDir, VirtualPath, LoginName, LoginPwd, LinkType
                        FROM Sys_ServerParam WHERE ServerType = @sqlCondition", param);
            }
            return null;
        }

        public static DataTable GetDataTable(string sql, OBDbType dbType)
        {
            return DAL_GlbVar.GetDataTable(sql, null);
        }

        public static DataTable TestGetTable(string sql)
        {
            return DAL_GlbVar.GetDataTable(sql, null);
        }

        /// <summary>One table for each type code, named after it, with that code's condition appended.</summary>
        public static DataSet GetBaseInfo(string[] types, string[] conditions)
        {
            DataSet ds = new DataSet();
            // types and conditions run in parallel, so conditions needs at least as many entries
            // as types. Each condition is raw SQL appended after the TypeCode test, "" for none.
            // Example: types {"A","B"} with conditions {"", " AND ID > 10"} give tables "A" and
            // "B".
            for (int i = 0; i < types.Length; i++)
            {
                DataTable table = DAL_GlbVar.GetDataTable("SELECT ID, Name FROM Sys_BaseInfo WHERE TypeCode = @type " + conditions[i], new { type = types[i] });
                // Naming the table after its code lets callers read ds.Tables[code]; a repeated
                // code makes Tables.Add throw DuplicateNameException.
                table.TableName = types[i];
                ds.Tables.Add(table);
            }
            return ds;
        }

        public static DataTable GetFirstMarkInfo()
        {
            // Top-level marks are those whose SupMarkID is 0.
            return GetSubMarkInfo(0);
        }

        public static DataTable GetSubMarkInfo(int supMarkID)
        {
            return DAL_GlbVar.GetDataTable("SELECT MarkID, MarkName, SupMarkID FROM Sys_MarkInfo WHERE SupMarkID = @supMarkID ORDER BY MarkID", new { supMarkID });
        }

        /// <summary>A mark's name from its id, or its id from its name.</summary>
        public static T MarkKeyConvert<T, U>(U key)
        {
            // The direction follows the runtime type of key: a string is looked up as a name, and
            // anything else, null included, as an id. MarkKeyConvert<int, string>(name) returns
            // the MarkID; MarkKeyConvert<string, int>(id) returns the MarkName.
            string sql = key is string
                ? "SELECT MarkID FROM Sys_MarkInfo WHERE MarkName = @key"
                : "SELECT MarkName FROM Sys_MarkInfo WHERE MarkID = @key";
            object value = DAL_GlbVar.Scalar(sql, new { key });
            // No row gives default(T), 0 or null. Otherwise DAL_GlbVar.Scalar's value, where
            // integers that fit arrive as Int32, is converted to T by Convert.ChangeType.
            return value == null ? default(T) : (T)Convert.ChangeType(value, typeof(T));
        }

        public static DataTable GetMenuList(MD_User user)
        {
            // A menu appears once for each matching Sys_UserRight row of the user, so several
            // rights rows repeat it; @userID comes from the user object.
            return DAL_GlbVar.GetDataTable(@"SELECT m.* FROM Sys_Menu m JOIN Sys_UserRight r ON r.MenuID = m.MenuID
                WHERE r.User_Id = @userID ORDER BY m.SortNo", user);
        }

        public static void SaveBookInfoLog(string tableName, string fieldName, string primaryKey, object oldValue, object newValue)
        {
            // UserID is stored as NULL when nobody is logged in, and null old or new values are
            // bound as DBNull by DAL_GlbVar.Command.
            DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_BookInfoLog (TableName, FieldName, PrimaryKey, OldValue, NewValue, UserID, LogTime)
                VALUES (@tableName, @fieldName, @primaryKey, @oldValue, @newValue, @userID, datetime('now', 'localtime'))",
                new { tableName, fieldName, primaryKey, oldValue, newValue, userID = DAL_GlbVar.UserInfo == null ? null : DAL_GlbVar.UserInfo.userID });
        }

        /// <summary>The system the logged-in user works in.</summary>
        public static void UpDateSysId(int sysid)
        {
            // Requires DAL_GlbVar.UserInfo: the anonymous member userID binds @userID, and with no
            // user logged in the member access throws NullReferenceException.
            DAL_GlbVar.ExecuteNonQuery("UPDATE Sys_User SET SysID = @sysid WHERE User_Id = @userID", new { sysid, DAL_GlbVar.UserInfo.userID });
        }

        /// <summary>The module the logged-in user works in.</summary>
        public static void UpdateMoudle(string moudlename)
        {
            // Same precondition and binding as UpDateSysId.
            DAL_GlbVar.ExecuteNonQuery("UPDATE Sys_User SET Moudle = @moudlename WHERE User_Id = @userID", new { moudlename, DAL_GlbVar.UserInfo.userID });
        }

        public static void SaveUserConfigInfo(string userId, string typeName, string json)
        {
            // INSERT OR REPLACE overwrites a row that collides on a unique or primary key, so with
            // such a key on (UserID, TypeName) each user keeps one JSON string per type.
            DAL_GlbVar.ExecuteNonQuery("INSERT OR REPLACE INTO Sys_UserConfig (UserID, TypeName, JsonString) VALUES (@userId, @typeName, @json)",
                new { userId, typeName, json });
        }

        public static string GetConfigJsonString(string userId, string typeName)
        {
            // Null when the user has no saved string of that type.
            return (string)DAL_GlbVar.Scalar("SELECT JsonString FROM Sys_UserConfig WHERE UserID = @userId AND TypeName = @typeName", new { userId, typeName });
        }

        /// <summary>The book's id among the new books, 0 where it has none.</summary>
        public static int GetBookID_NB(int bookid)
        {
            // Scalar yields null both for a missing book and for a NULL column, and ?? 0 turns
            // either into 0 before Convert.ToInt32.
            return Convert.ToInt32(DAL_GlbVar.Scalar("SELECT BookID_NB FROM OB_BookInfo WHERE BookID = @bookid", new { bookid }) ?? 0);
        }

        public static void SaveGridHeaderConfig(GridHeaderInfo header, string userId, int dbType)
        {
            // The grid's whole saved layout for this user and DbType is removed first, so the
            // inserts below replace it rather than add to it.
            DAL_GlbVar.ExecuteNonQuery("DELETE FROM Sys_GridConfig WHERE GridName = @GridName AND UserID = @userId AND DbType = @dbType",
                new { header.GridName, userId, dbType });
            // ColIndex records each column's position, so LoadGridHeaderConfig, ordering by it,
            // returns the columns in this order. The anonymous members take the names GridName,
            // Text, Width and so on, which match the placeholders.
            for (int i = 0; i < header.Columns.Count; i++)
            {
                GridHeaderInfo.Column col = header.Columns[i];
                DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO Sys_GridConfig (GridName, UserID, DbType, ColIndex, Text, Width, Visble, VisbleIndex)
                    VALUES (@GridName, @userId, @dbType, @i, @Text, @Width, @Visble, @VisbleIndex)",
                    new { header.GridName, userId, dbType, i, col.Text, col.Width, col.Visble, col.VisbleIndex });
            }
        }

        public static DataTable LoadGridHeaderConfig(string gridName, string userId, int dbType)
        {
            // Rows come back in saved column order; an empty table means nothing was saved for
            // that grid, user and DbType.
            return DAL_GlbVar.GetDataTable(@"SELECT Text, Width, Visble, VisbleIndex FROM Sys_GridConfig
                WHERE GridName = @gridName AND UserID = @userId AND DbType = @dbType ORDER BY ColIndex", new { gridName, userId, dbType });
        }

        public static string GetFileDirFromSys_ControlInfo(int controlid, int sysid)
        {
            // Null when no row matches.
            return (string)DAL_GlbVar.Scalar("SELECT ControlValue FROM Sys_ControlInfo WHERE ControlID = @controlid AND SysID = @sysid", new { controlid, sysid });
        }

        public static DataTable GetFileDirFromSys_ControlInfo(int controlid)
        {
            // Unlike the other lookups, this returns null instead of throwing while no connection
            // is open; otherwise it returns the rows of that control for every system.
            if (DAL_GlbVar.Connection == null)
                return null;
            return DAL_GlbVar.GetDataTable("SELECT SysID, ControlValue FROM Sys_ControlInfo WHERE ControlID = @controlid", new { controlid });
        }

        public static string GetBookCoverFileName(int bookid, out string imgDir)
        {
            int coverFlag;
            // Discards the cover flag.
            return GetBookCoverFileName(bookid, out imgDir, out coverFlag);
        }

        /// <summary>The cover's file name, its folder and flag; empty where the book has no cover.</summary>
        public static string GetBookCoverFileName(int bookid, out string imgDir, out int coverFlag)
        {
            DataTable table = DAL_GlbVar.GetDataTable("SELECT InputDate, FileName, CoverFlag FROM OB_BookCoverImage WHERE BookID = @bookid", new { bookid });
            // The out values are set before the row check, so they are assigned even when the book
            // has no cover.
            imgDir = "";
            coverFlag = 0;
            if (table.Rows.Count == 0)
                return "";
            // Only the first row is read if a book has several; InputDate serves as the folder
            // name.
            imgDir = table.Rows[0]["InputDate"].ToString();
            coverFlag = Convert.ToInt32(table.Rows[0]["CoverFlag"]);
            return table.Rows[0]["FileName"].ToString();
        }

        /// <summary>Sets CorrectFlag of the book and the book on sale of this ISBN and price; without overwrite only where none is set. The rows changed.</summary>
        public static int SetBookCorrectFlag(string isbn, double price, int correctFlag, bool overWrite)
        {
            // Without overWrite only rows whose CorrectFlag is NULL or 0 change; ISBN and price
            // must both match, the price compared as a number.
            string where = " SET CorrectFlag = @correctFlag WHERE ISBN = @isbn AND Price = @price" + (overWrite ? "" : " AND IFNULL(CorrectFlag, 0) = 0");
            object args = new { isbn, price, correctFlag };
            // The result is the sum over both tables: one book row and two on-sale rows give 3.
            return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo" + where, args) + DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookOnSale" + where, args);
        }

        public static string GetTemplateType(int templateTypeID)
        {
            return (string)DAL_GlbVar.Scalar("SELECT TemplateType FROM Sys_TemplateType WHERE TemplateTypeID = @templateTypeID", new { templateTypeID });
        }

        public static void SaveSystemMessage(string fromUserID, string toUserID, string messageBody)
        {
            // IsRead starts at 0, marking the message unread.
            DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO Sys_Message (FromUserID, ToUserID, MessageBody, SendTime, IsRead)
                VALUES (@fromUserID, @toUserID, @messageBody, datetime('now', 'localtime'), 0)", new { fromUserID, toUserID, messageBody });
        }

        /// <summary>Queues the book for the automatic marking.</summary>
        public static void SaveAutoBookMarkToBuffer(string primaryKey)
        {
            // primaryKey binds to BookID, and the row is stamped with local time.
            DAL_GlbVar.ExecuteNonQuery("INSERT INTO Sys_AutoBookMarkBuffer (BookID, InputTime) VALUES (@primaryKey, datetime('now', 'localtime'))", new { primaryKey });
        }
    }
}
