/*
 * Exercises the global facade BLL_GlbFunc against a database kept in the base class's Dir,
 * covering startup, reconnect and shutdown, counted attaching, login and password change, saved
 * settings, lookups over seeded tables, session records and file-server logins. Several tests
 * first call AddUser and Login so that BLL_GlbFunc.UserInfo holds user u1. Later calls such as
 * SaveUserConfigInfo, SaveBookInfoLog and SendSystemMessage then act as that user. Results are
 * read back through TestGetTable queries or through the BLL_GlbVar globals that the calls fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using OBModel;
using OBSystem2014.GridCore;
using PELTEZO;
using Xunit;

namespace PELTEZO.Tests
{
    public class CoreTests : TestDb
    {
        /// <summary>
        /// Seeds department 7 and user u1 (name zhang, password pw) in it, plus three menus, with
        /// rights for u1 on menus 1 and 2 only, so menu 3 must never appear in u1's menu.
        /// </summary>
        private void AddUser()
        {
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO Sys_Dept VALUES (7, '数据部');
                INSERT INTO Sys_User (User_Id, User_Name, user_pwd, dept_id) VALUES ('u1', 'zhang', 'pw', 7);
                INSERT INTO Sys_Menu VALUES (1, '导入', 0, 'FrmImport', 2), (2, '查询', 0, 'FrmQry', 1), (3, '管理', 0, 'FrmAdmin', 3);
                INSERT INTO Sys_UserRight VALUES ('u1', 1), ('u1', 2)");
        }

        /// <summary>
        /// Fills the model of a fresh BLL_User and returns GetUserInfo's code: 0 on success, 1 for
        /// an unknown name, 2 for a wrong password, as the login test asserts.
        /// </summary>
        private int Login(string name, string pwd)
        {
            BLL_User bll = new BLL_User();
            bll.md.userName = name;
            bll.md.userPwd = pwd;
            return bll.GetUserInfo();
        }

        [Fact]
        public void StartUpReconnectAndShutDown()
        {
            Assert.True(File.Exists(Path.Combine(Dir, "OB.db")));
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_Dept VALUES (1, 'IT')");
            // ReConnect and Init return null on success and error text otherwise; Init also
            // reports the folder as data source and OB as the database name.
            Assert.Null(BLL_GlbFunc.ReConnect());
            string ds, db;
            Assert.Null(BLL_GlbFunc.Init(out ds, out db));
            Assert.Equal(Dir, ds);
            Assert.Equal("OB", db);
            // The row inserted before reconnecting is still found, so reconnecting reopens the
            // same file.
            Assert.Equal(1, BLL_GlbFunc.TestGetTable("SELECT * FROM Sys_Dept").Rows.Count);
            // After Dispose the IsTerminated flag is set and any further statement throws.
            BLL_GlbFunc.Dispose();
            Assert.True(BLL_GlbVar.IsTerminated);
            Assert.ThrowsAny<Exception>(() => BLL_GlbFunc.ExecuteNonQuery("DELETE FROM Sys_Dept"));
        }

        [Fact]
        public void StartUpGivesTheErrorTextWhenTheDatabaseCannotBeOpened()
        {
            // Pointing the saved config at a folder that does not exist makes both InitMainDB and
            // Init return non-empty error text instead of throwing.
            BLL_GlbFunc.SaveDBCfg(Path.Combine(Dir, "missing"), "OB");
            Assert.False(string.IsNullOrEmpty(BLL_GlbFunc.InitMainDB()));
            string ds, db;
            Assert.False(string.IsNullOrEmpty(BLL_GlbFunc.Init(out ds, out db)));
        }

        [Fact]
        public void AttachedDatabaseStaysUntilEveryAppReleasesIt()
        {
            // Reads SQLite's database_list to see whether a schema named Ext is attached.
            Func<bool> attached = () => BLL_GlbFunc.TestGetTable("PRAGMA database_list").Select("name = 'Ext'").Length == 1;
            // Ext is requested by two callers, ba and a; it stays attached after a releases it and
            // detaches only when ba, the last holder, releases it too.
            BLL_GlbFunc.AddDb("Ext", "ba");
            BLL_GlbFunc.AddDb("Ext", "a");
            BLL_GlbFunc.ExecuteNonQuery("CREATE TABLE Ext.T (x INT)");
            BLL_GlbFunc.RemoveDb("Ext", "a");
            Assert.True(attached());
            BLL_GlbFunc.RemoveDb("Ext", "ba");
            Assert.False(attached());
            // Detaching leaves the Ext.db file in Dir.
            Assert.True(File.Exists(Path.Combine(Dir, "Ext.db")));
        }

        [Fact]
        public void LoginAnswersOkUnknownUserOrWrongPasswordAndLoadsTheMenu()
        {
            AddUser();
            Assert.Equal(1, Login("li", "pw"));
            Assert.Equal(2, Login("zhang", "bad"));
            Assert.Equal(0, Login("zhang", "pw"));
            // Only the successful login fills UserInfo, including the department name joined from
            // Sys_Dept.
            Assert.Equal("u1", BLL_GlbFunc.UserInfo.userID);
            Assert.Equal(7, BLL_GlbFunc.UserInfo.Dept_ID);
            Assert.Equal("数据部", BLL_GlbFunc.UserInfo.deptName);
            DataTable menu = new BLL_User().GetUserMenuList();
            // The order 查询 then 导入 follows the last Sys_Menu value (1 before 2), not the menu ids,
            // and menu 3 is absent because u1 has no right to it.
            Assert.Equal(new[] { "查询", "导入" }, new[] { menu.Rows[0]["MenuName"], menu.Rows[1]["MenuName"] });
            Assert.Equal(2, BLL_GlbFunc.GetMenuList().Rows.Count);
        }

        [Fact]
        public void ChangePasswordChecksTheOldOneAndTheConfirmation()
        {
            AddUser();
            Login("zhang", "pw");
            BLL_ChangePwd bll = new BLL_ChangePwd();
            // UpDate checks the old password before the confirmation, throwing a plain Exception
            // with that message, and returns 1 on success; the second change needs n1 as its old
            // password, so each success is stored at once.
            Assert.Equal("旧密码错误！", Assert.Throws<Exception>(() => bll.UpDate(new MD_ChangePwd { oldPwd = "x", newPwd = "n", confirmPwd = "n" })).Message);
            Assert.Equal("新密码与确认密码不一致！", Assert.Throws<Exception>(() => bll.UpDate(new MD_ChangePwd { oldPwd = "pw", newPwd = "n", confirmPwd = "m" })).Message);
            Assert.Equal(1, bll.UpDate(new MD_ChangePwd { oldPwd = "pw", newPwd = "n1", confirmPwd = "n1" }));
            Assert.Equal(1, bll.UpDate(new MD_ChangePwd { oldPwd = "n1", newPwd = "n2", confirmPwd = "n2" }));
            Assert.Equal(0, Login("zhang", "n2"));
        }

        [Fact]
        public void LocalLoginAndDatabaseSettings()
        {
            // With savePwd false the password reads back as an empty string while the name is
            // kept.
            BLL_GlbFunc.SaveUserCfg("zhang", "pw", true, false);
            bool saveName, savePwd;
            string user, pwd;
            BLL_GlbFunc.ReadUserCfg(out saveName, out savePwd, out user, out pwd);
            Assert.Equal(new object[] { true, false, "zhang", "" }, new object[] { saveName, savePwd, user, pwd });
            BLL_GlbFunc.SaveUserCfg("li", "pw2", true, true);
            // This overload returns only the stored name and password.
            BLL_GlbFunc.ReadUserCfg(out user, out pwd);
            Assert.Equal("li/pw2", user + "/" + pwd);
            BLL_GlbFunc.SaveDBCfg("folder", "Main");
            // ReadDbConfig copies the saved folder and database name into BLL_GlbVar.
            BLL_GlbFunc.ReadDbConfig();
            Assert.Equal("folder/Main", BLL_GlbVar.MainDBServerName + "/" + BLL_GlbVar.MainDbName);
        }

        [Fact]
        public void UserSettingsAndGridLayoutsAreKeptPerUser()
        {
            AddUser();
            Login("zhang", "pw");
            // Values are stored per logged-in user; GetConfigJsonString gives the bool as the text
            // true, GetConfigJsonAsString gives the plain string, and an unknown key gives an
            // empty string.
            BLL_GlbFunc.SaveUserConfigInfo("RunCrawler", true);
            BLL_GlbFunc.SaveUserConfigInfo("Title", "周榜");
            Assert.Equal("true", BLL_GlbFunc.GetConfigJsonString("RunCrawler"));
            Assert.Equal("周榜", BLL_GlbFunc.GetConfigJsonAsString("Title"));
            Assert.Equal("", BLL_GlbFunc.GetConfigJsonAsString("None"));

            GridHeaderInfo header = new GridHeaderInfo { GridName = "grid1" };
            header.Columns.Add(new GridHeaderInfo.Column { Text = "ISBN", Width = 120, Visble = true, VisbleIndex = 1 });
            header.Columns.Add(new GridHeaderInfo.Column { Text = "书名", Width = 200, Visble = false, VisbleIndex = 0 });
            // Saving the same layout twice still loads two columns, so a second save replaces the
            // first; columns come back in list order whatever their VisbleIndex, and user 2 gets
            // an empty layout.
            BLL_GlbFunc.SaveGridHeaderConfig(header, 1);
            BLL_GlbFunc.SaveGridHeaderConfig(header, 1);
            GridHeaderInfo loaded = BLL_GlbFunc.LoadGridHeaderConfig("grid1", 1);
            Assert.Equal(2, loaded.Columns.Count);
            Assert.Equal("书名", loaded.Columns[1].Text);
            Assert.False(loaded.Columns[1].Visble);
            Assert.Equal(120, loaded.Columns[0].Width);
            Assert.Empty(BLL_GlbFunc.LoadGridHeaderConfig("grid1", 2).Columns);
        }

        [Fact]
        public void RawSqlAndLookups()
        {
            AddUser();
            Login("zhang", "pw");
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO Sys_FieldInfo (ID, FieldName_En, FieldName_Cn, field_type, IsShow, IsOption, FieldStyle, Field_Sort) VALUES (1, 'ISBN', 'ISBN', '0', 1, 1, '03', 2), (2, 'Price', '定价', '1', 0, 1, '3', 1);
                INSERT INTO Sys_BaseInfo VALUES ('6', 1, '平装'), ('9', 1, '中国'), ('9', 2, '美国');
                INSERT INTO Sys_MarkInfo (MarkID, MarkName, SupMarkID) VALUES (1, '获奖', 0), (2, '茅盾文学奖', 1), (3, '推荐', 0);
                INSERT INTO Sys_TemplateType VALUES (4, '配送目录');
                INSERT INTO Sys_ControlInfo VALUES (1, 1, '/files/book'), (1, 3, '/files/onsale'), (101, 1, 'ftp://h/book'), (101, 4, 'ftp://h/onsale');
                INSERT INTO OB_BookInfo (BookID, ISBN, Price, CorrectFlag, BookID_NB) VALUES (10, '9787020002207', 25.5, 0, 77);
                INSERT INTO OB_BookOnSale VALUES (10, '9787020002207', 25.5, 3);
                INSERT INTO OB_BookCoverImage (BookID, InputDate, FileName, CoverFlag) VALUES (10, '20261214', '10.jpg', 2)");
            // Only ISBN passes the appended condition: Price has IsShow 0 and its FieldStyle 3
            // contains no 0.
            DataTable fields = BLL_GlbFunc.GetTable(new MD_OB { CmdType = 1, sqlCondition = " AND IsShow = 1 AND IsOption & 1 = 1 AND FieldStyle like '%0%' order by Field_Sort" });
            Assert.Equal("ISBN", ((DataRow)Assert.Single(fields.Rows))["FieldName_En"]);
            // With CmdType 1, ExecuteScalar instead yields the Sys_ControlInfo path for system
            // 101, control 1.
            Assert.Equal("ftp://h/book", BLL_GlbFunc.ExecuteScalar(new MD_OB { CmdType = 1 }));
            Assert.Equal(3, BLL_GlbFunc.GetTable("SELECT * FROM Sys_MarkInfo", OBDAL.OBDbType.MainDb).Rows.Count);
            // GetBaseInfo returns one table per requested type code, named by that code: type 6
            // has one row, type 9 has two.
            DataSet baseInfo = BLL_GlbFunc.GetBaseInfo(new[] { "6", "9" });
            Assert.Equal(new[] { 1, 2 }, new[] { baseInfo.Tables["6"].Rows.Count, baseInfo.Tables["9"].Rows.Count });
            // Top-level marks are those with SupMarkID 0 (ids 1 and 3); GetSubMarkInfo(1) returns
            // only its child, id 2.
            Assert.Equal(2, BLL_GlbFunc.GetFirstMarkInfo().Rows.Count);
            Assert.Equal("茅盾文学奖", ((DataRow)Assert.Single(BLL_GlbFunc.GetSubMarkInfo(1).Rows))["MarkName"]);
            // The first type argument is the result and the second the key, so a name gives its id
            // and an id gives its name.
            Assert.Equal(2, BLL_GlbFunc.MarkKeyConvert<int, string>("茅盾文学奖"));
            Assert.Equal("推荐", BLL_GlbFunc.MarkKeyConvert<string, int>(3));
            Assert.Equal(77, BLL_GlbFunc.GetBookID_NB(10));
            // An unknown BookID gives 0 rather than throwing.
            Assert.Equal(0, BLL_GlbFunc.GetBookID_NB(11));
            Assert.Equal("配送目录", BLL_GlbFunc.GetTemplateType(4));
            Assert.Equal("/files/onsale", BLL_GlbFunc.GetFileDirFromSys_ControlInfo(1, 3));
            string dir;
            int flag;
            // Returns the file name and, through the outs, the InputDate as directory and the
            // CoverFlag; an unknown book gives an empty name.
            Assert.Equal("10.jpg", BLL_GlbFunc.GetBookCoverFileName(10, out dir, out flag));
            Assert.Equal("20261214/2", dir + "/" + flag);
            Assert.Equal("", BLL_GlbFunc.GetBookCoverFileName(11, out dir));

            // The same ISBN and price give 1 with the last argument false and 2 with it true.
            Assert.Equal(1, BLL_GlbFunc.SetBookCorrectFlag("9787020002207", 25.5, 5, false));
            Assert.Equal(2, BLL_GlbFunc.SetBookCorrectFlag("9787020002207", 25.5, 6, true));

            // InitSystemConfig takes the local paths from system 1 (controls 1 and 3) and the FTP
            // paths from system 101 (controls 1 and 4).
            BLL_GlbFunc.InitSystemConfig();
            Assert.Equal("/files/book|/files/onsale|ftp://h/book|ftp://h/onsale", string.Join("|", BLL_GlbVar.Glb_FileDir, BLL_GlbVar.Glb_FileDirOnSale, BLL_GlbVar.Glb_FileDir_Ftp, BLL_GlbVar.Glb_FileDirOnSale_Ftp));
        }

        [Fact]
        public void SessionRecordsLogsAndMessages()
        {
            AddUser();
            Login("zhang", "pw");
            // Both calls write into the logged-in user's own Sys_User row.
            BLL_GlbFunc.UpDateSysId(3);
            BLL_GlbFunc.UpdateMoudle("数据导入");
            Assert.Equal("3|数据导入", BLL_GlbFunc.TestGetTable("SELECT SysID || '|' || Moudle FROM Sys_User WHERE User_Id = 'u1'").Rows[0][0]);
            // Copies the current user into Tmp_User.
            BLL_GlbFunc.CreateTempTable(BLL_GlbFunc.UserInfo);
            Assert.Equal("zhang", BLL_GlbFunc.TestGetTable("SELECT User_Name FROM Tmp_User").Rows[0][0]);
            // The same change is logged for two tables, yet OB_BookInfoLog ends up with one row,
            // stamped with the current user u1.
            BLL_GlbFunc.SaveBookInfoLog("OB_BookInfo", "Price", "10", 25.5, 30);
            BLL_GlbFunc.SaveBookInfoLog("OB_BookOnSale", "Price", "10", 25.5, 30);
            Assert.Equal("Price|25.5|30|u1", BLL_GlbFunc.TestGetTable("SELECT FieldName || '|' || OldValue || '|' || NewValue || '|' || UserID FROM OB_BookInfoLog").Rows[0][0]);
            Assert.Equal(1, BLL_GlbFunc.TestGetTable("SELECT * FROM OB_BookInfoLog").Rows.Count);
            // The sender is taken from the logged-in user, u1.
            BLL_GlbFunc.SendSystemMessage("u2", "任务完成");
            Assert.Equal("u1|u2|任务完成", BLL_GlbFunc.TestGetTable("SELECT FromUserID || '|' || ToUserID || '|' || MessageBody FROM Sys_Message").Rows[0][0]);
            BLL_GlbFunc.SaveAutoBookMarkToBuffer("10");
            Assert.Equal("10", BLL_GlbFunc.TestGetTable("SELECT BookID FROM Sys_AutoBookMarkBuffer").Rows[0][0]);
        }

        [Fact]
        public void FileServerLoginOnTheServersTheDatabaseNames()
        {
            // Turns the temp folder path into a backslash server name without the leading slash,
            // matching the credential and parameter rows.
            string server = Path.Combine(Dir, "srv").TrimStart('/').Replace('/', '\\');
            Directory.CreateDirectory(Path.Combine(Dir, "srv", "D"));
            File.WriteAllText(Path.Combine(Dir, "srv", "a.txt"), "x");
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_ServerCredential VALUES ('" + server + "', 'adm', 'pw'), ('nohost', 'adm', 'pw');" +
                "INSERT INTO Sys_ServerParam (ServerType, ServerName, InitPath, SubDir, VirtualPath, LoginName, LoginPwd, LinkType) VALUES " +
                "('img', '" + server + "', 'D', '', 'Z:', 'adm', 'pw', 0), ('bad', 'nohost', 'D', '', 'Y:', 'adm', 'pw', 0)");
            // An empty name is never valid; after AddCredential the reachable server is valid and
            // nohost is not.
            Assert.False(BLL_GlbFunc.CheckCredentialValid(""));
            BLL_GlbFunc.AddCredential();
            Assert.True(BLL_GlbFunc.CheckCredentialValid(server));
            Assert.False(BLL_GlbFunc.CheckCredentialValid("nohost"));

            ServerParamInfo param = null;
            // Logging in by ServerType fills the null param from its Sys_ServerParam row, taking
            // LocalDriver from VirtualPath.
            Assert.True(BLL_GlbFunc.LoginServer(ref param, "img"));
            Assert.Equal("Z:", param.LocalDriver);
            Assert.True(BLL_GlbFunc.LogoutServer(ref param));
            ServerParamInfo bad = null;
            CommonLib.LogWrapper log = BLL_GlbVar.GlbLog;
            // The shared logger is swapped for a file so the failed login's entry can be read; the
            // finally restores it even if the assertion fails.
            BLL_GlbVar.GlbLog = new CommonLib.LogWrapper(Path.Combine(Dir, "log.txt"));
            try { Assert.False(BLL_GlbFunc.LoginServer(ref bad, "bad")); }
            finally { BLL_GlbVar.GlbLog = log; }
            Assert.EndsWith("[nohost][D][][Y:][adm]" + Environment.NewLine, File.ReadAllText(Path.Combine(Dir, "log.txt")));
            ServerParamInfo none = null;
            // An unknown ServerType throws, and logging out a param that is still null returns
            // false.
            Assert.Throws<Exception>(() => BLL_GlbFunc.LoginServer(ref none, "none"));
            Assert.False(BLL_GlbFunc.LogoutServer(ref none));
            // The path overload accepts the server folder itself but refuses its subfolder D.
            Assert.True(BLL_GlbFunc.LoginServer(Path.Combine(Dir, "srv")));
            Assert.False(BLL_GlbFunc.LoginServer(Path.Combine(Dir, "srv", "D")));
        }
    }
}
