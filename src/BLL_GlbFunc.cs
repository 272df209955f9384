/*
 * Provides static application-wide helpers. Most of them forward to DAL_GlbFunc and DAL_GlbVar;
 * the rest hold local logic for configuration, Windows credentials and network shares, file
 * searches and zipping, text clean-up and week numbering. At startup, Init reads the config,
 * initializes the databases and then loads file directories into BLL_GlbVar, including the temp
 * directory that ClearTempDirectory, ZipFile and SendDeleteImageFileCommand use. SetUserInfo must
 * run before any method that reads UserInfo.userID, such as the user config, grid header and
 * message methods. AddDb and RemoveDb share mAttachDbInfo to track which app IDs hold each
 * attached database. Dispose sets the termination flag and then releases the log and the data
 * layer.
 */
namespace PELTEZO
{
    using CommonApi.Net;
    using CommonLib;
    using PELTEZO.Common;
    using OBDAL;
    using OBModel;
    using OBSystem2014.Core;
    using OBSystem2014.GridCore;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlTypes;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.Text;
    using System.Text.RegularExpressions;

    public class BLL_GlbFunc
    {
        /// <summary>
        /// Set by Init from the IfPubKey config key, which is read as a number; any nonzero value
        /// means true.
        /// </summary>
        public static bool IfPubKey = false;
        /// <summary>
        /// Keyed by DbKey. Each value is a string of the app IDs that attached that database, each
        /// followed by ';', and an empty app ID is stored as a lone ';'. Repeated AddDb calls for
        /// the same app append it again, so the string works as a per-app count that RemoveDb takes
        /// back one entry at a time.
        /// </summary>
        private static Dictionary<string, string> mAttachDbInfo = new Dictionary<string, string>();
        /// <summary>
        /// Set only through SetUserInfo; methods that read UserInfo.userID throw if they are called
        /// before it is set.
        /// </summary>
        public static MD_User UserInfo;

        /// <summary>
        /// Registers a credential for each server row from the data layer, using the ServerID
        /// column as the credential target name.
        /// </summary>
        public static void AddCredential()
        {
            DataTable serverCredential = DAL_GlbFunc.GetServerCredential();
            foreach (DataRow row in serverCredential.Rows)
            {
                AddCredential(row["ServerID"].ToString(), row["LoginName"].ToString(), row["LoginPassword"].ToString());
            }
        }

        public static void AddCredential(string serverip, string loginname, string password)
        {
            // A credential is written only when none exists or the stored one no longer opens the
            // share; CheckCredentialValid deletes a failing one first, so this writes a
            // replacement. Write failures are ignored, which leaves the server without a stored
            // credential.
            if (!CheckCredentialValid(serverip))
            {
                try
                {
                    CommonApi.Net.CredentialsManager.WriteCred(serverip, loginname, password, CommonApi.Net.CRED_TYPE.CRED_TYPE_DOMAIN_PASSWORD, CommonApi.Net.CRED_PERSIST.CRED_PERSIST_LOCAL_MACHINE);
                }
                catch
                {
                }
            }
        }

        public static void AddDb(string DbKey, string AppID)
        {
            // The data-layer attach runs on every call, even when the key is already recorded; the
            // bookkeeping below only tracks which apps hold it. Example: AddDb("K","A") followed
            // by AddDb("K","B") leaves "A;B;" under "K".
            DAL_GlbFunc.AddDb(DbKey);
            if (string.IsNullOrEmpty(AppID))
            {
                AppID = ";";
            }
            else
            {
                AppID = AppID + ";";
            }
            if (mAttachDbInfo.ContainsKey(DbKey))
            {
                mAttachDbInfo[DbKey] = mAttachDbInfo[DbKey] + AppID;
            }
            else
            {
                mAttachDbInfo.Add(DbKey, AppID);
            }
        }

        /// <summary>
        /// Returns true only when a domain-password credential exists for serverip and listing the
        /// directories of \\serverip works with it; an empty name returns false at once.
        /// </summary>
        public static bool CheckCredentialValid(string serverip)
        {
            IntPtr credential = IntPtr.Zero;
            bool valid = false;
            if (serverip == "")
            {
                return false;
            }
            try
            {
                valid = CommonApi.Net.CredentialsManager.WReadCred(serverip, CRED_TYPE.CRED_TYPE_DOMAIN_PASSWORD, 1, out credential);
            }
            catch
            {
                valid = false;
            }
            if (valid)
            {
                try
                {
                    // Listing the share root is the live test of the stored login. When it throws,
                    // the stale credential is deleted so that AddCredential can write a fresh one.
                    Directory.GetDirectories("\\\\" + serverip);
                    return valid;
                }
                catch
                {
                    valid = false;
                    try
                    {
                        CommonApi.Net.CredentialsManager.DeleteCred(serverip, CRED_TYPE.CRED_TYPE_DOMAIN_PASSWORD, 1);
                    }
                    catch
                    {
                    }
                    return valid;
                }
            }
            return valid;
        }

        /// <summary>
        /// Places database in Initial Catalog even though it is the last parameter, and userid and
        /// pwd in User ID and Password.
        /// </summary>
        private static string Connstr(string datasource, string userid, string pwd, string database)
        {
            return string.Format("Data Source={0};Initial Catalog={1};Persist Security Info=True;User ID={2};Password={3}", datasource, database, userid, pwd);
        }

        public static void CreateTempTable(MD_User user)
        {
            DAL_GlbFunc.CreateTempTable(user);
        }

        public static void Dispose()
        {
            // The termination flag is set before the log and the data layer are released.
            BLL_GlbVar.IsTerminated = true;
            if (BLL_GlbVar.GlbLog != null)
            {
                BLL_GlbVar.GlbLog.Dispose();
            }
            DAL_GlbFunc.Dispose();
        }

        public static void ExecuteNonQuery(string sql)
        {
            DAL_GlbVar.ExecuteNonQuery(sql);
        }

        public static object ExecuteScalar(MD_OB param)
        {
            return DAL_GlbFunc.Scalar(param);
        }

        public static DataSet GetBaseInfo(string dttype)
        {
            return GetBaseInfo(new string[] { dttype });
        }

        public static DataSet GetBaseInfo(string[] dttype)
        {
            // Each requested type gets an empty condition string, so the data layer receives two
            // arrays of equal length.
            return DAL_GlbFunc.GetBaseInfo(dttype, getCondition(dttype.Length));
        }

        public static string GetBookDate()
        {
            // Formats today through GetDateFmt and passes the text to the string overload, which
            // parses it back with Convert.ToDateTime; that format must therefore be readable in
            // the current culture.
            return GetBookDate(CommonLib.GlbFuncIntf.GetDateFmt(DateTime.Now));
        }

        public static string GetBookDate(string dtstr)
        {
            // Returns the year plus a two-digit week number. Weeks run Monday to Sunday, and week
            // 01 is the week that contains January 1. Days late in December that fall in the week
            // containing the next January 1 belong to week 01 of the next year.
            DateTime date = Convert.ToDateTime(dtstr);
            DateTime newYearsDay = new DateTime(date.Year, 1, 1);
            int dayOfYear = date.DayOfYear;
            int num2 = (int)newYearsDay.DayOfWeek;
            // Converts the .NET numbering, where Sunday is 0, to Monday 1 through Sunday 7.
            num2 = (num2 == 0) ? 7 : num2;
            DateTime firstWeekStart;
            DateTime firstWeekEnd;
            getCurrYearFirstWeek(date.Year, out firstWeekStart, out firstWeekEnd);
            if ((date >= firstWeekStart) && (date <= firstWeekEnd))
            {
                return (date.Year.ToString() + "01");
            }
            // Example: if the next January 1 is a Thursday, that year's first week starts on the
            // Monday before it, December 29, so December 29 to 31 return the next year followed by
            // "01".
            getCurrYearFirstWeek(date.Year + 1, out firstWeekStart, out firstWeekEnd);
            if ((date >= firstWeekStart) && (date <= firstWeekEnd))
            {
                return ((date.Year + 1).ToString() + "01");
            }
            // num2 now counts the days of week 01 that fall in this year: 7 when January 1 is a
            // Monday, otherwise 8 minus its weekday. For a Wednesday that is 5, covering January 1
            // to 5.
            num2 = (num2 == 1) ? 7 : (7 - (num2 - 1));
            // Counts the whole weeks after week 01, and +2 makes the first full week 02. Example
            // with January 1 on a Wednesday: January 6 has dayOfYear 6, (6 - 5 - 1) / 7 = 0,
            // giving "02"; January 13 gives (13 - 5 - 1) / 7 = 1, giving "03".
            int weeksAfterFirst = ((dayOfYear - num2) - 1) / 7;
            return (date.Year.ToString() + (weeksAfterFirst + 2).ToString("D2"));
        }

        public static string Chr(byte asciicode)
        {
            // Encoding.ASCII decodes bytes above 127 as '?'.
            return Encoding.ASCII.GetString(new byte[] { asciicode });
        }

        public static byte Asc(char ascii)
        {
            // Characters outside ASCII encode as '?' (63).
            return Encoding.ASCII.GetBytes(new char[] { ascii })[0];
        }

        private static string[] getCondition(int len)
        {
            string[] conditions = new string[len];
            for (int i = 0; i < len; i++)
            {
                conditions[i] = "";
            }
            return conditions;
        }

        /// <summary>
        /// Finds the Monday-to-Sunday week that contains January 1 of year; it starts in the
        /// previous December unless January 1 is a Monday. Example: January 1 on a Friday (5) gives
        /// a start 4 days earlier, December 28, and an end on January 3.
        /// </summary>
        private static void getCurrYearFirstWeek(int year, out DateTime weekStart, out DateTime weekEnd)
        {
            DateTime newYearsDay = new DateTime(year, 1, 1);
            int weekDay = (int)newYearsDay.DayOfWeek;
            if (weekDay == 0)
            {
                weekDay = 7;
            }
            if (weekDay == 1)
            {
                weekStart = newYearsDay;
                weekEnd = weekStart.AddDays(6.0);
            }
            else
            {
                weekStart = newYearsDay.AddDays(-(weekDay - 1));
                weekEnd = weekStart.AddDays(6.0);
            }
        }

        private static string getFilter(SFType ftype, string splitchr)
        {
            // Returns a regex body that SearchFile and SearchFileEx wrap in \b...\b with the
            // extension group appended, and which must then match the whole file name. splitchr is
            // inserted without escaping, so any regex character in it acts as syntax.
            if (ftype == SFType.BookID)
            {
                // Digits before the dot, with an optional word-character prefix ending in '_';
                // with ext "jpg", both "123.jpg" and "abc_123.jpg" match.
                return @"((\w+_)|())\d+\.";
            }
            if (ftype == SFType.ISBNAPrice)
            {
                // Optional prefix plus splitchr, then 9 or 12 digits followed by a digit or x,
                // then splitchr, a price with optional decimals, and the dot. With splitchr "_"
                // and ext "jpg", "1234567890123_25.5.jpg" matches.
                return (@"((\w+" + splitchr + ")|())(\\d{9}|\\d{12})(\\d|x)" + splitchr + @"(\d+[.]?\d*)(\.)");
            }
            if (ftype != SFType.SysIdASerNo)
            {
                // Every type except SysIdASerNo gets a pattern that accepts any name containing a
                // dot; AllFile never reaches the regex in the search methods.
                return @".*\..*";
            }
            // Anchored digits, splitchr, digits and a dot; with splitchr "_" and ext "jpg",
            // "12_34.jpg" matches.
            return (@"^\d+" + splitchr + @"\d+\.");
        }

        public static DataTable GetFirstMarkInfo()
        {
            return DAL_GlbFunc.GetFirstMarkInfo();
        }

        public static DataTable GetMenuList()
        {
            return DAL_GlbFunc.GetMenuList(UserInfo);
        }

        public static DataTable GetSubMarkInfo(int SupMarkID)
        {
            return DAL_GlbFunc.GetSubMarkInfo(SupMarkID);
        }

        public static T MarkKeyConvert<T, U>(U KeyName)
        {
            return DAL_GlbFunc.MarkKeyConvert<T, U>(KeyName);
        }

        public static DataTable TestGetTable(string sql)
        {
            return DAL_GlbFunc.TestGetTable(sql);
        }

        public static DataTable GetTable(MD_OB param)
        {
            return DAL_GlbFunc.GetDataTable(param);
        }

        public static DataTable GetTable(string sqlcmd, OBDbType obtype)
        {
            return DAL_GlbFunc.GetDataTable(sqlcmd, obtype);
        }

        public static string Init(out string datasource, out string dbname)
        {
            // Uses the main database name that DAL_GlbVar already holds rather than rereading it.
            // The directory setup runs even when InitDBs reports an error, and that error text is
            // what the caller receives.
            IfPubKey = Convert.ToBoolean(Convert.ToInt32(CommonLib.GlbFuncIntf.ReadCfgAsObj("IfPubKey")));
            datasource = CommonLib.GlbFuncIntf.ReadCfgAsString("DataSource");
            dbname = DAL_GlbVar.MainDbName;
            string error = DAL_GlbFunc.InitDBs(datasource);
            InitSystemConfig();  // 必须设置在InitDB之后，与Ftp送修配置有关
            return error;
        }

        public static string InitMainDB()
        {
            try
            {
                // Existing database state is closed before the server and database names are
                // reread, so the main connection is rebuilt from the current config. The method
                // returns null on success and the exception message otherwise.
                DAL_GlbFunc.FinalDB();
                ReadDbConfig();
                DAL_GlbFunc.InitMainDB();
                return null;
            }
            catch (Exception exception)
            {
                return exception.Message;
            }
        }

        public static void ReadDbConfig()
        {
            DAL_GlbVar.MainDBServerName = CommonLib.GlbFuncIntf.ReadCfgAsString("DataSource");
            DAL_GlbVar.MainDbName = CommonLib.GlbFuncIntf.ReadCfgAsString("MainDBName");
        }

        public static void ReadUserCfg(out bool savename, out bool savepwd, out string username, out string pwd)
        {
            username = "";
            pwd = "";
            savename = false;
            savepwd = false;
            // Each saved value is loaded only when its flag in the local config is "1"; otherwise
            // it stays empty and the matching out flag stays false. Both overloads also reread the
            // database config.
            if (CommonLib.GlbFuncIntf.ReadLocalCfgAsString("IsReadUser", "0") == "1")
            {
                savename = true;
                username = CommonLib.GlbFuncIntf.ReadLocalCfgAsString("UserName", "");
            }
            if (CommonLib.GlbFuncIntf.ReadLocalCfgAsString("IsReadPwd", "0") == "1")
            {
                savepwd = true;
                pwd = CommonLib.GlbFuncIntf.ReadLocalCfgAsString("UserPwd", "");
            }
            ReadDbConfig();
        }

        public static void ReadUserCfg(out string username, out string pwd)
        {
            username = CommonLib.GlbFuncIntf.ReadLocalCfgAsString("UserName", "");
            pwd = CommonLib.GlbFuncIntf.ReadLocalCfgAsString("UserPwd", "");
            ReadDbConfig();
        }

        public static void RemoveDb(string DbKey, string AppID)
        {
            // Does nothing for a key that was never added. Both sides are prefixed with ';' so
            // that an app ID matches only a whole entry: removing "B" from "AB;" finds nothing,
            // while in "A;B;" the search finds ";B;" at index 2, and Remove(2, 2) leaves "A;". The
            // data-layer detach happens only when the last entry is gone.
            if (mAttachDbInfo.ContainsKey(DbKey))
            {
                if (string.IsNullOrEmpty(AppID))
                {
                    AppID = ";";
                }
                else
                {
                    AppID = AppID + ";";
                }
                int index = (";" + mAttachDbInfo[DbKey]).IndexOf(";" + AppID);
                mAttachDbInfo[DbKey] = index < 0 ? mAttachDbInfo[DbKey] : mAttachDbInfo[DbKey].Remove(index, AppID.Length);
                if (string.IsNullOrEmpty(mAttachDbInfo[DbKey]))
                {
                    DAL_GlbFunc.RemoveDb(DbKey);
                }
            }
        }

        public static void SaveBookInfoLog(string tableName, string fieldName, string primaryKey, object oldValue, object newValue)
        {
            // Logging is limited to the OB_BOOKINFO table, compared case-insensitively through
            // ToUpper; other tables are ignored.
            if (tableName.ToUpper() == "OB_BOOKINFO")
            {
                DAL_GlbFunc.SaveBookInfoLog(tableName, fieldName, primaryKey, oldValue, newValue);
            }
        }

        public static void SaveDBCfg(string dbservername, string dbname)
        {
            CommonLib.GlbFuncIntf.WriteCfgByString("DataSource", dbservername);
            CommonLib.GlbFuncIntf.WriteCfgByString("MainDBName", dbname);
        }

        public static void SaveUserCfg(string username, string pwd, bool saveusername, bool savepwd)
        {
            // Both stored values are blanked first, so an unchecked option also erases whatever
            // was saved earlier.
            CommonLib.GlbFuncIntf.WriteLocalCfgByString("UserName", "");
            CommonLib.GlbFuncIntf.WriteLocalCfgByString("UserPwd", "");
            if (saveusername)
            {
                CommonLib.GlbFuncIntf.WriteLocalCfgByString("UserName", username);
            }
            if (savepwd)
            {
                CommonLib.GlbFuncIntf.WriteLocalCfgByString("UserPwd", pwd);
            }
            CommonLib.GlbFuncIntf.WriteLocalCfgByString("IsReadUser", saveusername ? "1" : "0");
            CommonLib.GlbFuncIntf.WriteLocalCfgByString("IsReadPwd", savepwd ? "1" : "0");
        }

        internal static void SetError(string desc)
        {
            throw new Exception(desc);
        }

        public static void SetUserInfo(MD_User user)
        {
            // Passes the same user to this class, the data layer and the rights module, keeping
            // all three in step.
            UserInfo = user;
            DAL_GlbVar.UserInfo = user;
            OBSystem2014.Core.RightDetail.CurrentUserName = user.userName;
        }

        public static void UpDateSysId(int sysid)
        {
            DAL_GlbFunc.UpDateSysId(sysid);
        }

        public static void UpdateMoudle(string moudlename)
        {
            // Data-layer failures are swallowed, so the caller is never told whether the update
            // happened.
            try
            {
                DAL_GlbFunc.UpdateMoudle(moudlename);
            }
            catch
            {
            }
        }

        public static string ReConnect()
        {
            return DAL_GlbFunc.ReConnectDb();
        }

        #region 新数据库使用的方法

        public static void SaveUserConfigInfo(string typename, object jsonObject)
        {
            // The object is stored as JSON under the current user's ID and typename.
            DAL_GlbFunc.SaveUserConfigInfo(UserInfo.userID, typename, CommonLib.JsonUtil.ObjectToJson(jsonObject));
        }

        public static string GetConfigJsonString(string typename)
        {
            return DAL_GlbFunc.GetConfigJsonString(UserInfo.userID, typename);
        }

        public static string GetConfigJsonAsString(string typename)
        {
            // Unlike GetConfigJsonString, this deserializes the stored JSON as a string; an empty
            // value, or one that fails to deserialize, yields "".
            string jsonstr = DAL_GlbFunc.GetConfigJsonString(UserInfo.userID, typename);
            if (!string.IsNullOrEmpty(jsonstr))
            {
                try
                {
                    return JsonUtil.JsonToObject<string>(jsonstr);
                }
                catch
                {
                }
            }
            return "";
        }

        #endregion

        public static System.DateTime getMondayDay()
        {
            DateTime datetime = System.DateTime.Now;
            // Steps back (weekday + 6) % 7 days to midnight on this week's Monday: Monday steps
            // back 0 days, Wednesday 2 and Sunday 6.
            return datetime.Date.AddDays(-(((int)datetime.DayOfWeek + 6) % 7));
        }

        public static int GetBookID_NB(int bookid)
        {
            return DAL_GlbFunc.GetBookID_NB(bookid);
        }

        #region 服務器連結

        internal static ServerParamInfo GetServerParamInfo(string servertype)
        {
            // Query type 3, with servertype as its condition, loads the server parameters; only
            // the first row is used, and having no rows throws.
            MD_OB param = new MD_OB
            {
                CmdType = 3,
                sqlCondition = servertype
            };
            DataTable table = DAL_GlbFunc.GetDataTable(param);
            if (table.Rows.Count == 0)
            {
                throw new Exception("没有获取服务器参数,请与系统管理员联系！");
            }
            DataRow row = table.Rows[0];
            return new ServerParamInfo
            {
                ServerId = Convert.ToInt32(row["Id"]),
                ServerIp = row["ServerName"].ToString(),
                InitPath = row["InitPath"].ToString(),
                SubDir = row["SubDir"].ToString(),
                LocalDriver = row["VirtualPath"].ToString(),
                LoginName = row["LoginName"].ToString(),
                LoginPwd = row["LoginPwd"].ToString(),
                LinkType = Convert.ToInt16(row["LinkType"])
            };
        }

        public static bool LoginServer(string serverDir)
        {
            try
            {
                // True only if the directory can be listed and holds at least one file, so an
                // empty but reachable folder also counts as a failure.
                DirectoryInfo dir = new DirectoryInfo(serverDir);
                return dir.GetFiles().Length != 0;
            }
            catch
            {
                return false;
            }
        }

        public static bool LoginServer(ref ServerParamInfo param, string servertype)
        {
            // A missing parameter, or one with no server, is replaced by the database settings for
            // servertype, and the caller receives the loaded object through ref.
            if (param == null)
            {
                param = new ServerParamInfo();
            }
            if (string.IsNullOrEmpty(param.ServerIp))
            {
                param = GetServerParamInfo(servertype);
            }
            // LinkType 2 and a blank server both return true without connecting.
            if (param.LinkType == 2)
            {
                return true;
            }
            if (string.IsNullOrEmpty(param.ServerIp))
            {
                return true;
            }
            // A nonzero result leads to a second connection attempt, and that attempt's code
            // decides the outcome: 0 or 0x4c3 count as success, and any nonzero code is logged
            // together with the parameters.
            if (CommonApi.Net.NetApi.NetAddConntection(param.RemoteDir, param.LocalDriver, param.LoginName, param.LoginPwd) != 0)
            {
                uint errorCode = CommonApi.Net.NetApi.NetAddConntection(param.RemoteDir, param.LocalDriver, param.LoginName, param.LoginPwd);
                if (errorCode != 0)
                {
                    BLL_GlbVar.LogInfo("[" + errorCode.ToString() + "]" + param.ToString());
                }
                return ((errorCode == 0) || (errorCode == 0x4c3));
            }
            return true;
        }

        public static bool LogoutServer(ref ServerParamInfo param)
        {
            // Returns false without calling the network API when there is no parameter or no
            // server; otherwise it disconnects the local drive.
            if (param == null)
            {
                return false;
            }
            if (string.IsNullOrEmpty(param.ServerIp))
            {
                return false;
            }
            return CommonApi.Net.NetApi.NetDisConnection(param.LocalDriver);
        }

        #endregion

        public static string SpecialStringReplace(string value)
        {
            // Trims whitespace and then trailing backslashes, maps four bullet-like characters to
            // the middle dot, and finally removes invisible characters through the library call.
            value = value.Trim().TrimEnd('\\');
            value = value.Replace("•", "·").Replace("‧", "·").Replace("・", "·").Replace("▪", "·");
            value = CommonLib.StringUtil.RemoveSpecialUnvisibleChar(value);
            return value;
        }

        public static Dictionary<string, string> SearchFileEx(string dir, SFType ftype, string ext, string splitchr)
        {

            // Maps each matching file's base name to its extension, or returns null when dir is
            // missing. ext goes into a regex group without its dot, because every filter already
            // ends with "\.".
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string filter = getFilter(ftype, splitchr);
            filter = string.Format(@"\b{0}{1}\b", filter, string.IsNullOrEmpty(ext) ? "" : ("(" + ext + ")"));
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            foreach (string file in Directory.GetFiles(dir))
            {
                try
                {
                    if (ftype == SFType.AllFile)
                    {
                        // Add throws when two files share a base name but have different
                        // extensions. The catch skips the later one, so which entry is kept
                        // depends on the order GetFiles returns.
                        dictionary.Add(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file));
                    }
                    else
                    {
                        string input = Path.GetFileName(file);
                        Match mth = Regex.Match(input, filter, RegexOptions.IgnoreCase);
                        // The match must cover the whole name: "123.jpg.bak" contains a match
                        // "123.jpg" for BookID with ext "jpg", but fails the equality test.
                        if (mth != null && mth.Value == input)
                        {
                            dictionary.Add(Path.GetFileNameWithoutExtension(file), Path.GetExtension(file));
                        }
                    }
                    continue;
                }
                catch
                {
                    continue;
                }
            }
            return dictionary;
        }

        public static List<string> SearchFile(string dir, SFType ftype, string ext, string splitchr)
        {
            // Uses the same filtering as SearchFileEx but returns full paths, with no per-file
            // exception handling and no collapsing by base name.
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string filter = getFilter(ftype, splitchr);
            filter = string.Format(@"\b{0}{1}\b", filter, string.IsNullOrEmpty(ext) ? "" : ("(" + ext + ")"));
            List<string> list = new List<string>();
            foreach (string file in Directory.GetFiles(dir))
            {
                if (ftype == SFType.AllFile)
                {
                    list.Add(file);
                }
                else
                {
                    string input = Path.GetFileName(file);
                    Match match = Regex.Match(input, filter, RegexOptions.IgnoreCase);
                    if (((match != null) && (match.Value == input)))
                    {
                        list.Add(file);
                    }
                }
            }
            return list;
        }

        public static void Serialize(object instance, string filename)
        {
            // Creates or overwrites filename; DeSerialize reads the result back with
            // BinaryFormatter and casts it to T.
            using (Stream stream = new FileStream(filename, FileMode.Create))
            {
                new BinaryFormatter().Serialize(stream, instance);
            }
        }

        public static T DeSerialize<T>(string filename)
        {
            // A missing file raises an Exception naming the path. The file is opened with
            // FileShare.Read, so other readers can use it at the same time.
            if (!File.Exists(filename))
            {
                throw new Exception(filename + "不存在");
            }
            using (Stream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        #region 图书信息tab方法

        /// <summary>
        /// 保存Grid标题配置
        /// </summary>
        /// <param name="header"></param>
        public static void SaveGridHeaderConfig(GridHeaderInfo header, int dbType)
        {
            // Saved under the current user's ID, so SetUserInfo must have run first.
            DAL_GlbFunc.SaveGridHeaderConfig(header, UserInfo.userID, dbType);

        }
        /// <summary>
        /// 加载Grid标题配置及宽度信息
        /// </summary>
        /// <returns></returns>
        public static GridHeaderInfo LoadGridHeaderConfig(string gridname, int dbType)
        {
            // UserInfo is read outside the try, so a missing user throws. Any failure while
            // loading or converting rows returns null instead of a partial result.
            string userId = UserInfo.userID;
            try
            {
                DataTable table = DAL_GlbFunc.LoadGridHeaderConfig(gridname, userId, dbType);
                GridHeaderInfo info = new GridHeaderInfo();
                foreach (DataRow row in table.Rows)
                {
                    info.Columns.Add(new GridHeaderInfo.Column
                    {
                        Text = row["Text"].ToString(),
                        Width = Convert.ToInt32(row["Width"]),
                        Visble = Convert.ToBoolean(row["Visble"]),
                        VisbleIndex = Convert.ToInt32(row["VisbleIndex"])
                    });
                }
                return info;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// 删除无效换行
        /// </summary>
        /// <param name="str"></param>
        /// <param name="isCatalogue">是否是目录</param>
        /// <returns></returns>
        public static string DeleteInvalidLinefeed(string str, bool isCatalogue)
        {

            // Collapsing CRLF to LF and then expanding LF to CRLF gives uniform CRLF breaks
            // without doubling existing ones; a lone CR is left as it is.
            str = str.Replace("\r\n", "\n").Replace("\n", "\r\n");
            string result = str;

            if (isCatalogue)
            {
                return result;
            }
            // Match positions come from str, while removals are applied to result. Each Replace is
            // global, so one non-terminal character before a break joins every line that ends with
            // that character. Example: "ab\r\ncd。\r\nef" becomes "abcd。\r\nef".
            foreach (Match m in Regex.Matches(str, @"\r\n"))
            {
                if (m.Index - 1 >= 0)
                {
                    string s = str.Substring(m.Index - 1, 1);
                    if (s != "。" && s != "…" && s != "！" && s != "？" && s != "." && s != "!" && s != "?" && s != "\n")
                    {
                        result = result.Replace(s + "\r\n", s);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 从目标数据集中随机获取指定cnt数目的值，格式用逗号分割
        /// 会过滤null的值
        /// </summary>
        /// <param name="dtSrc">数据集</param>
        /// <param name="field">数据集的字段</param>
        /// <param name="cnt">指定数量</param>
        /// <returns></returns>
        public static string GetRandomIDValues(DataTable dtSrc, string field, int cnt)
        {
            string result = string.Empty;
            // When the table has no more rows than cnt, every non-null value is returned in row
            // order.
            if (dtSrc.Rows.Count <= cnt)  //随机数总数不能大于源数据集的行数
            {
                foreach (DataRow dr in dtSrc.Rows)
                {
                    if (dr[field] != System.DBNull.Value)
                    {
                        result += dr[field].ToString() + ",";
                    }
                }
            }
            else
            {
                Hashtable ht = new Hashtable();

                int totalCount = dtSrc.Rows.Count;
                int i = 0; //统计已取得的随机数个数
                while (i < cnt)
                {
                    // Drawn row indexes are kept in ht so that no row is used twice. A picked row
                    // with a null field still counts toward cnt, so fewer than cnt values can come
                    // back.
                    int v = new Random().Next(0, totalCount);
                    if (!ht.ContainsKey(v))         //如source内已经包含此数值，则跳过
                    {
                        if (dtSrc.Rows[v][field] != System.DBNull.Value)
                        {
                            result += dtSrc.Rows[v][field].ToString() + ",";
                        }
                        ht.Add(v, v);               //添加到哈稀表中
                        i += 1;
                    }
                }
            }
            // Returns comma-separated values with the trailing comma removed, or "" when nothing
            // was collected.
            return result.TrimEnd(',');
        }

        /// <summary>
        /// 根据控制参数获取文件存放位置(用于大容量文本 和 合同附件)
        /// </summary>
        /// <param name="controlid">控制参数ID</param>
        /// <param name="sysid">模块ID</param>
        /// <returns></returns>
        public static string GetFileDirFromSys_ControlInfo(int controlid, int sysid)
        {
            return DAL_GlbFunc.GetFileDirFromSys_ControlInfo(controlid, sysid);
        }

        /// <summary>
        /// 初始化系统配置参数
        /// </summary>
        public static void InitSystemConfig()
        {
            InitGlbFileDirectory();
        }

        /// <summary>
        /// 初始化存放大文本字段和合同附件的目录
        /// </summary>
        private static void InitGlbFileDirectory()
        {
            // The temp directory is always under the application base directory and is set before
            // any query, so ClearTempDirectory and ZipFile have a path even when no directory
            // config exists.
            BLL_GlbVar.Glb_TempFileDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TempData");
            // Control 1 holds local directories and control 101 holds FTP addresses. Book and
            // Asset rows feed the main setting and OnSaleBook or OnSaleAsset rows feed the on-sale
            // one, with a later row overwriting an earlier one. A null first table also skips the
            // FTP lookup.
            DataTable table = DAL_GlbFunc.GetFileDirFromSys_ControlInfo(1);//目录配置
            if (table == null)
            {
                return;
            }
            foreach (DataRow dr in table.Rows)
            {
                ESysIDForDataType currSysId = (ESysIDForDataType)ExtensionMethod.ToInt32(dr["SysID"].ToString());
                if (currSysId == ESysIDForDataType.Book || currSysId == ESysIDForDataType.Asset)
                {
                    BLL_GlbVar.Glb_FileDir = dr["ControlValue"].ToString();
                }
                else if (currSysId == ESysIDForDataType.OnSaleBook || currSysId == ESysIDForDataType.OnSaleAsset)
                {
                    BLL_GlbVar.Glb_FileDirOnSale = dr["ControlValue"].ToString();
                }
            }

            DataTable table_ftp = DAL_GlbFunc.GetFileDirFromSys_ControlInfo(101);//目录配置 - ftp地址
            if (table_ftp == null)
            {
                return;
            }
            foreach (DataRow dr in table_ftp.Rows)
            {
                ESysIDForDataType currSysId = (ESysIDForDataType)ExtensionMethod.ToInt32(dr["SysID"].ToString());
                if (currSysId == ESysIDForDataType.Book || currSysId == ESysIDForDataType.Asset)
                {
                    BLL_GlbVar.Glb_FileDir_Ftp = dr["ControlValue"].ToString();
                }
                else if (currSysId == ESysIDForDataType.OnSaleBook || currSysId == ESysIDForDataType.OnSaleAsset)
                {
                    BLL_GlbVar.Glb_FileDirOnSale_Ftp = dr["ControlValue"].ToString();
                }
            }

        }

        public static string GetBookCoverFileName(int bookid, out string imgDir)
        {
            return DAL_GlbFunc.GetBookCoverFileName(bookid, out imgDir);
        }

        public static string GetBookCoverFileName(int bookid, out string imgDir, out int coverFlag)
        {
            return DAL_GlbFunc.GetBookCoverFileName(bookid, out imgDir, out coverFlag);
        }

        /// <summary>
        /// 更新OB_BookInfo.CorrectFlag & OB_BookOnSale.CorrectFlag
        /// </summary>
        /// <returns></returns>
        public static int SetBookCorrectFlag(string ISBN, double Price, int CorrectFlag, bool OverWrite)
        {
            return DAL_GlbFunc.SetBookCorrectFlag(ISBN, Price, CorrectFlag, OverWrite);
        }
        /// <summary>
        /// 获取配送目录模板类型
        /// </summary>
        /// <param name="TemplateTypeID"></param>
        /// <returns></returns>
        public static string GetTemplateType(int TemplateTypeID)
        {
            return DAL_GlbFunc.GetTemplateType(TemplateTypeID);
        }
        /// <summary>
        /// 清除temp目录
        /// </summary>
        public static void ClearTempDirectory()
        {
            // Creates the temp directory if it is missing; otherwise it deletes its files
            // recursively. Subdirectories remain, and files that cannot be deleted are skipped.
            DirectoryInfo diTemp = new DirectoryInfo(BLL_GlbVar.Glb_TempFileDir);
            if (!diTemp.Exists)
            {
                diTemp.Create();
            }
            else
            {
                ClearDirectory(diTemp);

            }
        }
        /// <summary>
        /// 清除目录
        /// </summary>
        /// <param name="Dir"></param>
        public static void ClearDirectory(DirectoryInfo Dir)
        {
            foreach (var item in Dir.GetFiles())
            {
                try
                {
                    File.Delete(item.FullName);//删除文件
                }
                catch { }
            }

            foreach (DirectoryInfo d in Dir.GetDirectories())
            {
                ClearDirectory(d);
            }
            
        }
        /// <summary>
        /// 压缩文件
        /// </summary>
        /// <param name="fullFileName"></param>
        /// <returns></returns>
        public static string ZipFile(string FullFileName,string tgtFileName, delProgressInfo del)
        {
            //1,创建临时目录用于压缩
            ClearTempDirectory();
            // Copies the source into the temp directory as tgtFileName, overwriting any existing
            // copy, and zips it to tgtFileName + ".zip" beside it after removing any stale
            // archive. Progress texts go through del, which must not be null.
            string destTmpFileName = BLL_GlbVar.Glb_TempFileDir + "\\" + tgtFileName;
            int cnt = 0;//当做标记，当压缩失败时需要再次压缩三次
            try
            {
                //1,将文件copy到临时目录
                del.Invoke("正在复制文件到临时目录...");
                System.IO.File.Copy(FullFileName, destTmpFileName, true);

                //2,将复制的文件压缩
                string zipFileFullName = BLL_GlbVar.Glb_TempFileDir + "\\" + tgtFileName + ".zip";

                if (System.IO.File.Exists(zipFileFullName))
                {
                    System.IO.File.Delete(zipFileFullName);
                }
                del.Invoke("正在压缩文件...");
                CommonLib.ZipHelper.ZipFile(destTmpFileName, zipFileFullName);//压缩文件

                if (System.IO.File.Exists(zipFileFullName))
                {
                    del.Invoke("");
                    // The non-short-circuit & evaluates both operands. The loop re-zips up to
                    // three more times while mZipSuccess reports failure, deleting the previous
                    // archive each time.
                    while (!mZipSuccess(destTmpFileName, zipFileFullName) & cnt < 3)
                    {
                        cnt++;
                        del.Invoke("文件第" + cnt + "次压缩失败，正在尝试第" + (cnt + 1) + "次压缩...");
                        if (System.IO.File.Exists(zipFileFullName))
                        {
                            System.IO.File.Delete(zipFileFullName);
                        }
                        CommonLib.ZipHelper.ZipFile(destTmpFileName, zipFileFullName);//压缩文件
                    }
                    // This final check decides the result: the zip path on success and ""
                    // otherwise. The copied file is deleted either way, and any exception from the
                    // copy or zip also yields "".
                    zipFileFullName = mZipSuccess(destTmpFileName, zipFileFullName) ? zipFileFullName : "";
                    if (zipFileFullName != "")
                    {
                        del.Invoke("文件压缩成功！");
                    }
                    else
                    {
                        del.Invoke("文件压缩失败！");
                    }
                    try
                    {
                        //删除复制的临时文件
                        File.Delete(destTmpFileName);
                    }
                    catch
                    {
                    }
                    return zipFileFullName;
                }

                return "";
            }
            catch
            {
                return "";
            }
        }
        /// <summary>
        /// 判断压缩文件是否成功,否则需要再次压缩
        /// </summary>
        /// <param name="tmpFileName"></param>
        /// <param name="zipFileName"></param>
        /// <returns></returns>
        private static bool mZipSuccess(string tmpFileName, string zipFileName)
        {
            // Only the file sizes are compared, not the archive contents; tmpFileName must still
            // exist here, which holds because ZipFile deletes it only after its last check.
            long tmpFileLen = new FileInfo(tmpFileName).Length;//原文件大小

            return ((tmpFileLen < 104857600) || (new FileInfo(zipFileName).Length > 1024));//原文件小于100M,压缩后文件大于1KB
        }
        /// <summary>
        /// 是否包含“ISBN”或“SP_CODE”或“ISBN号”或“PRICE”或“DJ”字段
        /// </summary>
        /// <param name="fields"></param>
        /// <returns></returns> 
        public static bool CheckHaveFieldNameRow(List<string> fields)
        {
            // Field names are uppercased before lookup, so "isbn" matches. The method returns true
            // at the first field found in either list and false for an empty list.
            List<string> dict1 = "ISBN,ISBN号,ISBN码,ISBN书号,SP_CODE,编号,编码,货号,品号,商品编号,商品条码,书号,条码,条形码".Split(new char[] { ',' }).ToList();
            List<string> dict2 = "PRICE,DJ,单价,定价,标准价,标价,价格,建议零售价,零售价,商品定价,售价,图书定价,销价".Split(new char[] { ',' }).ToList();
            foreach (string item in fields)
            {
                if (dict1.Contains(item.ToUpper()))
                {
                    return true;
                }
                else if (dict2.Contains(item.ToUpper()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 发送系统消息给指定用户
        /// </summary>
        /// <param name="ToUserID"></param>
        /// <param name="MessageBody"></param>
        public static void SendSystemMessage(string  ToUserID,string MessageBody)
        {
            // The sender is the current user's ID.
            DAL_GlbFunc.SaveSystemMessage(UserInfo.userID, ToUserID, MessageBody);
        }
        /// <summary>
        /// 写日志到Trace界面
        /// </summary>
        /// <param name="msg"></param>
        public static void WriteLog(string msg)
        {
            try
            {
                System.Diagnostics.Trace.WriteLine(msg);
            }
            catch
            {

            }
        }
        /// <summary>
        /// 发送系统消息处理bookmark信息
        /// </summary>
        /// <param name="primaryKey"></param>
        public static void SaveAutoBookMarkToBuffer(string primaryKey)
        {
            DAL_GlbFunc.SaveAutoBookMarkToBuffer(primaryKey);
        }

        /// <summary>
        /// 判断两个集合是否内容相同，值相同但顺序不同也会返回true
        /// </summary>
        /// <param name="lst1"></param>
        /// <param name="lst2"></param>
        /// <returns></returns>
        public static bool CompareTwoListString(List<string> lst1, List<string> lst2)
        {
            // Equal lengths plus equal occurrence counts for each item of lst1 give multiset
            // equality. ["a","b","a"] and ["a","a","b"] are equal; ["a","a","b"] and ["a","b","b"]
            // are not, because "a" occurs 2 times in one and once in the other.
            bool result = lst1.Count == lst2.Count;
            if (result)
            {
                foreach (string item in lst1)
                {
                    if (lst1.Count(x => x == item) != lst2.Count(x => x == item))
                    {
                        result = false;
                        break;
                    }
                }
            }

            if(result)
            {
                foreach (string item in lst2)
                {
                    if (!lst1.Contains(item))
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// 启动爬虫
        /// </summary>
        public static void RunCrawlerWorker()
        {
            // The path is resolved against the current working directory, not the base directory.
            // The worker starts only when the RunCrawler config deserializes to true; the process
            // handle is released at once without waiting, and errors are ignored.
            string appPath = Path.Combine(Directory.GetCurrentDirectory(), @"Tools\DrateTorCrawlerWorker\EldeFen.BookCrawler.CrawlWorker.exe");
            try
            {
                if (JsonUtil.JsonToObject<bool>(BLL_GlbFunc.GetConfigJsonString("RunCrawler")))
                {
                    System.Diagnostics.Process.Start(appPath)?.Dispose();

                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 启动一个进程，注意：应用程序的路径需要增加引号，尤其是路径中带有空格的情况下
        /// </summary>
        /// <param name="strPath">应用程序路径</param>
        /// <param name="args">执行参数，多个参数用空格分开</param>
        /// <returns></returns>
        public static bool StartProcess(string filename, string[] args)              
        {
            try
            {
                System.Diagnostics.Process p = new System.Diagnostics.Process();
                System.Diagnostics.ProcessStartInfo start;
                if (args != null)
                {
                    // Arguments are joined with single spaces and no quoting, so an argument that
                    // contains spaces must carry its own quotes.
                    string argument = "";
                    foreach (string arg in args)
                    {
                        argument += arg + " ";
                    }
                    argument = argument.Trim();
                    start = new ProcessStartInfo(filename, argument);
                }
                else
                {
                    start = new System.Diagnostics.ProcessStartInfo(filename);
                }
                p.StartInfo = start;
                // With UseShellExecute false the file is started directly rather than through the
                // shell. The method returns true once the process starts, and false with a trace
                // message on error.
                p.StartInfo.UseShellExecute = false;
                p.Start();
                p.Dispose();
                return true;
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("启动应用程序时出错！原因：" + e.Message);
            }
            return false;
        }
        /// <summary>
        /// 发送指令文件，通知服务器端删除图片文件
        /// </summary>
        /// <param name="tgtDir"></param>
        /// <param name="FileName"></param>
        public static void SendDeleteImageFileCommand(string tgtDir, string FileName)
        {
            try
            {
                // The command file is named FileName + ".delete", holds its own remote path and is
                // uploaded to that path: tgtDir "/img/" and FileName "1.jpg" give
                // "/img/1.jpg.delete". The local copy is deleted before and after the upload, and
                // errors are ignored.
                string ftp = tgtDir.TrimEnd('/') + "/" + FileName + ".delete";
                string path = Path.Combine(BLL_GlbVar.Glb_TempFileDir, FileName + ".delete");
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
                StreamWriter sw = new StreamWriter(path);
                sw.Write(ftp);
                sw.Close();
                sw.Dispose();

                BLL_FtpService.UploadFile(path, ftp, 1);
                
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// 通过FTP API验证文件夹是否存在
        /// </summary>
        /// <param name="ft"></param>
        /// <param name="fn"></param>
        public static bool CheckFtpFolderExists(int ft, string fn)
        {
            bool result = false;
            try
            {
                // The API base URL comes from the FtpApiUrl config with a fallback, and the FTP
                // type and folder name are sent as query parameters. The result is true only when
                // the returned JSON has Code 1; any request or parse failure gives false.
                string url = string.Format(CommonLib.GlbFuncIntf.ReadCfgAsString("FtpApiUrl", "http://ftp.example:8088") + "/Ftp/CheckFolder?ftpType={0}&folderName={1}", ft.ToString(), fn);
                dynamic dobj = CommonLib.JsonUtil.JsonToDynamic(new HttpHelper().Get(url, "", Encoding.UTF8));
                if (dobj.Code == 1)
                {
                    result = true;
                }
            }
            catch 
            {
            }
            return result;
        }

        #endregion
    }
}
