/*
 * Drives the data-task workflow against a test database and a local FTP root. Suppliers commit
 * files through BLL_FileCommit, and the data department downloads them and moves them on through
 * BLL_DataDpt_Flat. Pre-entry loads them with BLL_DataPreEnter, bookstore groups submit through
 * BLL_DataUrgeQry, quality control downloads with BLL_QualityControl, and BLL_CreateFTPAccount
 * manages group FTP accounts. Several tests first register an FTP folder as control 101 and reload
 * the system configuration, because commits and downloads resolve their folder from it. State is
 * checked by reading FileCommit_Task and related tables straight after each step, so each
 * assertion depends on the steps before it having run in order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Net;
using CommonLib;
using OBModel;
using Xunit;

namespace PELTEZO.Tests
{
    /// <summary>Issue 11: suppliers' and bookstores' data tasks over FTP, and the bookstore groups' FTP accounts.</summary>
    public class DataTaskTests : TestDb
    {
        /// <summary>
        /// As a static constructor this runs once before the first test of the class, so every
        /// account test sees the same URLs, server folder and user file.
        /// </summary>
        static DataTaskTests()
        {
            // BLL_CreateFTPAccount reads these once, when the class is first used
            GlbFuncIntf.WriteCfgByString("FtpUrl", Servers.Http.Url + "/Ftp");
            GlbFuncIntf.WriteCfgByString("CreateT8FTPAccountUrl", Servers.Http.Url + "/Ftp/CreateT8FTPAccount/");
            GlbFuncIntf.WriteCfgByString("ServUPath", Servers.FtpRoot);
            GlbFuncIntf.WriteCfgByString("ServUFile", HttpStandIn.Server.UserFile);
        }

        /// <summary>
        /// Gives the first column of the first row as text. A query that returns no rows throws at
        /// Rows[0], so every caller expects at least one row.
        /// </summary>
        private static string Cell(string sql)
        {
            return BLL_GlbFunc.TestGetTable(sql).Rows[0][0].ToString();
        }

        /// <summary>
        /// Creates the "in" folder first so that the first call of a test works, then writes the
        /// file and returns its full path. Calling it again with the same name overwrites the file.
        /// </summary>
        private string Put(string name, string text)
        {
            Directory.CreateDirectory(Path.Combine(Dir, "in"));
            File.WriteAllText(Path.Combine(Dir, "in", name), text);
            return Path.Combine(Dir, "in", name);
        }

        /// <summary>A fresh folder on the FTP server as the data folder (Sys_ControlInfo 101) of sales data; its ftp:// address.</summary>
        private static string FtpFolder()
        {
            // Eight hex characters of a new GUID keep the folders of different tests apart on the
            // shared FTP root.
            string name = "d" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, name));
            Sql("INSERT INTO Sys_ControlInfo (ControlID, SysID, ControlValue) VALUES (101, 1, '" + Servers.Ftp + "/" + name + "/')");
            // Reloads the configuration so the new control row is used by later calls.
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
            return name;
        }

        [Fact]
        public void SupplierCommitsATaskTheDataDepartmentDownloadsItThePreEntryEntersItAndItMovesOn()
        {
            string folder = FtpFolder();
            // The three fields get different sort values and option flags. The assertion below
            // expects OBFields to list Title first, which is not the insertion order.
            Sql(@"INSERT INTO Sys_FieldInfo (ID, FieldName_En, FieldName_Cn, field_type, IsShow, IsOption, FieldStyle, Field_Sort)
                VALUES (1, 'ISBN', 'ISBN', '0', 1, 1, '0', 3), (2, 'Title', '书名', '0', 1, 1, '0', 2), (3, 'Price', '定价', '2', 1, 2, '0', 1)");
            // Excel builds a one-row sheet under the given headers. The rar is plain text, so its
            // content can be compared after the round trip.
            string xls = Excel("a.xls", new[] { "ISBN", "书名", "定价" }, new[] { "9787536692930", "三体", "23" }), rar = Put("b.rar", "rar data");
            BLL_FileCommit commit = new BLL_FileCommit();
            Assert.Equal("书名", commit.OBFields.Rows[0]["FieldName_Cn"]);
            MD_FileCommit task = new MD_FileCommit { supId = 7 };
            // ExistsCommit counts the supplier's commits, which is zero before the first one.
            Assert.Equal(0, commit.ExistsCommit(task));
            commit.DataCommit(task, new List<string> { xls, rar });

            // The first commit gets sysId 1, and uploaded names carry it with a letter per file in
            // list order. The xls is zipped as 1_A.xls.zip, while the rar is stored as 1_B.rar
            // unzipped.
            Assert.Equal(1, task.sysId);
            Assert.True(File.Exists(Path.Combine(Servers.FtpRoot, folder, "1_A.xls.zip")));
            Assert.Equal("rar data", File.ReadAllText(Path.Combine(Servers.FtpRoot, folder, "1_B.rar")));
            // The task row holds status 20, the file count 2 and the local paths joined by a
            // comma.
            Assert.Equal("20 2 " + xls + "," + rar, Cell("SELECT StatusID || ' ' || FileNum || ' ' || FileNames FROM FileCommit_Task"));
            Assert.Equal(1, commit.ExistsCommit(task));
            Assert.Equal(1, commit.QryTaskInfo(task).Rows.Count);

            // The download stores the current user as DownUserID, so the user is set before it
            // runs.
            BLL_GlbFunc.SetUserInfo(new MD_User("u9", "li", "", ""));
            BLL_DataDpt_Flat dpt = new BLL_DataDpt_Flat();
            dpt.localFileFolder = Path.Combine(Dir, "save");
            Directory.CreateDirectory(Path.Combine(Dir, "save"));
            // Returns 2, the number of files fetched. Each file is saved as supplier id, letter,
            // period and task id, for example 7A_<period>_1.xls. The xls comes back byte for byte
            // as the original, so the zip is undone.
            Assert.Equal(2, dpt.DownLoadFile(7, 1, 202401, true));
            string got = Path.Combine(Dir, "save", "7A_202401_1.xls");
            Assert.Equal(File.ReadAllBytes(xls), File.ReadAllBytes(got));
            Assert.Equal("rar data", File.ReadAllText(Path.Combine(Dir, "save", "7B_202401_1.rar")));
            // The download moves the task to status 100 and records who fetched it.
            Assert.Equal("100 u9", Cell("SELECT StatusID || ' ' || DownUserID FROM FileCommit_Task"));
            // ifSupCount is true only for a supplier that has a task of the given sysId.
            Assert.True(dpt.ifSupCount(7, 1));
            Assert.False(dpt.ifSupCount(8, 1));

            // the pre-entry finds the task ready, enters the downloaded file and leaves the task at 600 with its columns
            BLL_DataPreEnter pre = new BLL_DataPreEnter();
            var states = new List<string>();
            // Each entered file reports its state through dataEnterState, which lets the test
            // expect exactly one success message for one file.
            pre.dataEnterState += (f, state) => states.Add(state);
            int breed, fieldnum;
            // GetSysIdState is true while supplier 7's task waits for entry and false for a
            // supplier without a task. After entry it turns false, and its out values carry breed
            // 1 and field count 3.
            Assert.True(pre.GetSysIdState(1, 7, out breed, out fieldnum));
            Assert.False(pre.GetSysIdState(1, 8, out breed, out fieldnum));
            pre.LoadFiles(new List<string> { got }, null);
            Assert.True(pre.ImportData(new List<string> { got }, false));
            Assert.Equal(new[] { "入库成功" }, states);
            Assert.False(pre.GetSysIdState(1, 7, out breed, out fieldnum));
            Assert.Equal("1 3", breed + " " + fieldnum);
            // Entry leaves the task at 600 and stores the entering user.
            Assert.Equal("600 u9", Cell("SELECT StatusID || ' ' || UserID FROM FileCommit_Task"));
            // Both lookups give the ids of the three entered fields: one with the flag off for 7,
            // one with the flag on for 1.
            commit.GetLastFields(7, false);
            Assert.Equal("1,2,3", commit.OBLastFieldIds);
            commit.GetLastFields(1, true);
            Assert.Equal("1,2,3", commit.OBLastFieldIds);
            // Each step checks that the description is allowed from the current status, applies it
            // and expects the next status: 600 to 700, 700 to 800, then 800 to 900.
            foreach (var step in new[] { Tuple.Create(600, "预入库完成", 700), Tuple.Create(700, "数据转入完毕", 800), Tuple.Create(800, "数据处理完毕", 900) })
            {
                Assert.True(dpt.GetNextStateDesc(step.Item1, step.Item2, "数据"));
                dpt.ChangeSysState(1, 7, step.Item2, "数据");
                Assert.Equal(step.Item3.ToString(), Cell("SELECT StatusID FROM FileCommit_Task"));
            }
            Assert.NotEqual("0", Cell("SELECT COUNT(*) FROM PreEnter_Data WHERE sysId = 1"));
            // The deletion description takes the task back to 100 and removes its PreEnter_Data
            // rows.
            dpt.ChangeSysState(1, 7, "删除预入库数据", "数据");
            Assert.Equal("100 0", Cell("SELECT StatusID || ' ' || (SELECT COUNT(*) FROM PreEnter_Data) FROM FileCommit_Task"));
        }

        [Fact]
        public void ATaskInTheWrongStateIsNotMovedOn()
        {
            // GetNextStateDesc is given the status directly, so only the data folder row is needed
            // and no task row.
            Sql("INSERT INTO Sys_ControlInfo (ControlID, SysID, ControlValue) VALUES (101, 1, '" + Servers.Ftp + "/')");
            BLL_DataDpt_Flat dpt = new BLL_DataDpt_Flat();
            // A description is accepted only from its own preceding status. 数据处理完毕 is refused at
            // 700 and 预入库完成 at 100. 任务强制取消 is allowed from 100 but not from 999.
            Assert.False(dpt.GetNextStateDesc(700, "数据处理完毕", "数据"));
            Assert.False(dpt.GetNextStateDesc(100, "预入库完成", "数据"));
            Assert.False(dpt.GetNextStateDesc(999, "任务强制取消", "数据"));
            Assert.True(dpt.GetNextStateDesc(100, "任务强制取消", "数据"));
            // For the 图片 kind, 数据处理完毕 is accepted even from status 1, while 数据转入完毕 is not.
            Assert.True(dpt.GetNextStateDesc(1, "数据处理完毕", "图片"));
            Assert.False(dpt.GetNextStateDesc(1, "数据转入完毕", "图片"));
            // An unknown description makes ChangeSysState throw a plain Exception carrying the
            // 未定义任务状态 message.
            Assert.Equal("未定义任务状态", Assert.Throws<Exception>(() => dpt.ChangeSysState(1, 7, "完成", "数据")).Message);
        }

        [Fact]
        public void NoticesCancelsAndLastFieldsOfASupplier()
        {
            BLL_FileCommit commit = new BLL_FileCommit();
            MD_FileCommit task = new MD_FileCommit { supId = 7 };
            // With no data folder configured, ExistsCommit throws, so FtpFolder is called only
            // after this check.
            Assert.Contains("未能获取提交数据目录", Assert.Throws<Exception>(() => commit.ExistsCommit(task)).Message);
            FtpFolder();

            // ThisWeekNNB records a no-commit notice and ThisWeekNNB_Descr adds the task's remark
            // to it. The notice counts as one commit until ThisWeekNNB_Cancel removes it.
            commit.ThisWeekNNB(task);
            task.prophaseRemark = "印厂延期";
            commit.ThisWeekNNB_Descr(task);
            Assert.Equal(1, commit.ExistsCommit(task));
            DataTable remarks = new BLL_DataDpt_Flat().getRemarkInfo();
            Assert.Equal("7 印厂延期", remarks.Rows[0]["supId"] + " " + remarks.Rows[0]["Descr"]);
            commit.ThisWeekNNB_Cancel(task);
            Assert.Equal(0, commit.ExistsCommit(task));

            commit.DataCommit(task, new List<string> { Put("a.rar", "rar data") });
            commit.DataCommit(task, new List<string> { Put("b.rar", "rar data") });
            Assert.Equal(2, commit.ExistsCommit(task));
            // No fields have been entered for this supplier, so the list of last fields is empty.
            commit.GetLastFields(7, false);
            Assert.Equal("", commit.OBLastFieldIds);

            // TaskCancel sets one of the two tasks to 999. ExistsCommit then counts only the task
            // still at 20.
            commit.TaskCancel(task);
            Assert.Equal("20 999", Cell("SELECT group_concat(StatusID, ' ') FROM FileCommit_Task"));
            Assert.Equal(1, commit.ExistsCommit(task));
        }

        /// <summary>Sales rooms 11 and 12 of group 5 (files named d1, d2) and 13 of group 6, with 11 and 12 in the plan of 20240105.</summary>
        private static void Group()
        {
            // Group 5 matches files by a name parameter (TypeID 1, with room 12 carrying two names
            // separated by a comma). Group 6 matches by the value of the field shop (TypeID 2).
            // Only rooms 11 and 12 are planned.
            Sql(@"INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID, SalesRoomName) VALUES (11, 5, '东店'), (12, 5, '西店'), (13, 6, '南店');
                INSERT INTO PreImport_DataFilter (SalesRoomID, TypeID, FieldName, SalesRoomParameter) VALUES (11, 1, '', 'd1'), (12, 1, '', 'd2,d2b'), (13, 2, 'shop', 'A');
                INSERT INTO DataUrge_Plan (SalesRoomID, SaleDate, SysDataType) VALUES (11, 20240105, 0), (12, 20240105, 0)");
        }

        /// <summary>
        /// Gives a fresh object set up for a group submission, so a second submission starts with
        /// no counts of its own.
        /// </summary>
        private static BLL_DataUrgeQry GroupSubmit(string group, ESysDataType type)
        {
            BLL_DataUrgeQry bll = new BLL_DataUrgeQry();
            bll.MD.IsGroupSubmit = true;
            bll.MD.GroupID = group;
            bll.MD.SysDataType = type;
            return bll;
        }

        [Fact]
        public void BookstoreGroupSubmitsFilesAndQualityControlDownloadsThem()
        {
            string folder = FtpFolder();
            Group();
            // Names begin with the room parameter and carry a count after "num". CheckSalesRoom
            // reads that count into SalesRoomID_Count: 3 for room 11 and 4 for room 12.
            List<string> files = new List<string> { Put("d1_num3.txt", "east"), Put("d2_num4.txt", "west data") };
            List<string> asked = new List<string>();
            // The callback records every question and answers yes, so an empty list below means
            // nothing needed confirming.
            delCheckContinue check = (msg, detail, sure) => { asked.Add(msg + detail); return true; };

            BLL_DataUrgeQry bll = GroupSubmit("5", ESysDataType.销售数据);
            bll.MD.ProphaseRemark = "周五";
            Assert.True(bll.CheckSalesRoom("20240105", files, check, false));
            Assert.Empty(asked);
            Assert.Equal(new[] { 3, 4 }, new[] { bll.SalesRoomID_Count[11], bll.SalesRoomID_Count[12] });
            // InsertIntoFileInfo creates task 1 and one DataUrge_TaskRoom row per room, holding
            // its count as Breed and its file path, tagged with ProphaseRemark.
            bll.InsertIntoFileInfo();
            Assert.Equal(1, bll.MD.sysId);
            Assert.Equal("11 3 " + files[0] + "; 12 4 " + files[1] + ";",
                Cell("SELECT group_concat(SalesRoomID || ' ' || Breed || ' ' || FileName, ' ') FROM DataUrge_TaskRoom WHERE ProphaseRemark = '周五'"));
            // Files are zipped and uploaded as G_<task>_<room>_<sequence>.<extension>.zip,
            // numbered 001 and 002 in list order.
            Assert.True(bll.ZipAndSubmitFile(files, Servers.Ftp + "/" + folder, msg => { }));
            Assert.True(File.Exists(Path.Combine(Servers.FtpRoot, folder, "G_1_11_001.txt.zip")));
            Assert.True(File.Exists(Path.Combine(Servers.FtpRoot, folder, "G_1_12_002.txt.zip")));
            // GetTaskStatus gives 20 for a room's submitted sale date and -1 for a date with no
            // task.
            Assert.Equal(20, bll.GetTaskStatus(12, 20240105));
            Assert.Equal(-1, bll.GetTaskStatus(12, 20240106));
            Assert.Equal("2", Cell("SELECT COUNT(*) FROM DataUrge_Log WHERE sysId = 1"));

            // a second submission of the same day is refused
            BLL_DataUrgeQry again = GroupSubmit("5", ESysDataType.销售数据);
            // The same rooms on the same sale date are refused. The question lists the room names,
            // each followed by CRLF.
            Assert.False(again.CheckSalesRoom("20240105", files, check, false));
            Assert.Equal("以下数据包已经提交过，不能重复提交！东店\r\n西店\r\n", asked[0]);

            BLL_QualityControl qc = new BLL_QualityControl();
            qc.MD.SysDataType = ESysDataType.销售数据;
            // Only room 11's file is fetched. The local name is the target path joined by an
            // underscore to the original name, so the file lands beside the folder as
            // qc_d1_num3.txt.
            Assert.True(qc.DownLoadTaskFile(11, 5, 20240105, Path.Combine(Dir, "qc")));
            Assert.Equal("east", File.ReadAllText(Path.Combine(Dir, "qc_d1_num3.txt")));
            Assert.False(File.Exists(Path.Combine(Dir, "qc_d2_num4.txt")));
        }

        [Fact]
        public void FilesAreMatchedToSalesRoomsByAFieldInsideThem()
        {
            Group();
            // Room 14 matches shop values D and B, written with a space after the comma. Room 13
            // is planned only for data type 1.
            Sql(@"INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID, SalesRoomName) VALUES (14, 6, '北店');
                INSERT INTO PreImport_DataFilter (SalesRoomID, TypeID, FieldName, SalesRoomParameter) VALUES (14, 2, 'shop', 'D, B');
                INSERT INTO DataUrge_Plan (SalesRoomID, SaleDate, SysDataType) VALUES (13, 20240105, 1)");
            string db = Path.Combine(Dir, "all.db"), more = Path.Combine(Dir, "more.db");
            // Shop A rows count for room 13, B rows for room 14, and C matches no room. Summed
            // over both files, room 13 has 3 rows and room 14 has 2.
            foreach (string rows in new[] { db + "|('A', '1'), ('A', '2'), ('B', '3'), ('C', '4')", more + "|('A', '5'), ('B', '6'); CREATE INDEX i ON sales (shop)" }) // the index: files of one size are asked about
                using (SQLiteConnection conn = new SQLiteConnection("Data Source=" + rows.Split('|')[0]))
                {
                    conn.Open();
                    new SQLiteCommand("CREATE TABLE sales (shop TEXT, ISBN TEXT); INSERT INTO sales VALUES " + rows.Split('|')[1], conn).ExecuteNonQuery();
                }
            List<string> asked = new List<string>(), redundant = null;
            BLL_DataUrgeQry bll = GroupSubmit("6", ESysDataType.周销数据);
            // RemoveRedundant receives the field conditions that matched no room, here shop=C.
            bll.RemoveRedundant = r => redundant = r;
            // 14 is out of the plan; the user lets it join; weekly counts add up over the files
            Assert.True(bll.CheckSalesRoom("20240105", new List<string> { db, more }, (msg, detail, sure) => { asked.Add(msg); return true; }, false));
            Assert.Equal(new[] { 3, 2 }, new[] { bll.SalesRoomID_Count[13], bll.SalesRoomID_Count[14] });
            Assert.Equal(new List<string> { "shop=C" }, redundant);
            Assert.Equal(2, asked.Count);
            // Letting room 14 join adds its plan row for the sale date with data type 1.
            Assert.Equal("1", Cell("SELECT COUNT(*) FROM DataUrge_Plan WHERE SalesRoomID = 14 AND SaleDate = 20240105 AND SysDataType = 1"));

            // An empty text file gives the field-matching group nothing to match, and
            // CheckSalesRoom throws.
            Assert.Throws<Exception>(() => GroupSubmit("6", ESysDataType.周销数据).CheckSalesRoom("20240105", new List<string> { Put("x.txt", "") }, (m, d, s) => true, false));
            // CheckFilesStructure ignores column order: a.csv and b.csv pass with an empty result,
            // while a file with another column gets the mismatch message.
            Assert.Equal("", bll.CheckFilesStructure(new List<string> { Put("a.csv", "ISBN,定价\r\n1,2\r\n"), Put("b.csv", "定价,ISBN\r\n2,1\r\n") }));
            Assert.Equal("所选文件的数据结构不一致，请检查！", bll.CheckFilesStructure(new List<string> { Path.Combine(Dir, "in", "a.csv"), Put("c.csv", "ISBN,书名\r\n1,x\r\n") }));
        }

        [Fact]
        public void SubmitModesPlansAndClosedDays()
        {
            Group();
            // Group 7's only parameter has an empty field name. Task 1 of group 5 has been
            // submitted for room 11, and the sale date is marked closed.
            Sql(@"INSERT INTO PreImport_SalesRoom (SalesRoomID, SalesRoomGroupID, SalesRoomName) VALUES (15, 7, '空店');
                INSERT INTO PreImport_DataFilter (SalesRoomID, TypeID, FieldName, SalesRoomParameter) VALUES (15, 2, '', 'Z');
                INSERT INTO DataUrge_Task (sysId, GroupID, SaleDate, SysDataType, TaskStatusID) VALUES (1, 5, 20240105, 0, 20);
                INSERT INTO DataUrge_TaskRoom (sysId, SalesRoomID) VALUES (1, 11);
                INSERT INTO AutoSubmitControl (SaleDate, StopScan, IsClose) VALUES (20240105, 0, 1)");
            BLL_DataUrgeQry bll = new BLL_DataUrgeQry();
            // CheckGroupParameterValid fails for group 7 because of that empty field name.
            Assert.True(bll.CheckGroupParameterValid(5));
            Assert.False(bll.CheckGroupParameterValid(7));
            // CheckIsAutoSubmitTask is true for group 5, which has a task on the date, and false
            // for group 6, which has none.
            Assert.True(bll.CheckIsAutoSubmitTask(20240105, 5));
            Assert.False(bll.CheckIsAutoSubmitTask(20240105, 6));

            // Submit mode is -1 for an unknown room, 2 for a room in a task (11), 1 for a planned
            // room without a task (12), and 0 for room 13, which is neither.
            Assert.Equal(-1, bll.GetSalesRoomSubmitMode(99, 20240105));
            Assert.Equal(2, bll.GetSalesRoomSubmitMode(11, 20240105));
            Assert.Equal(1, bll.GetSalesRoomSubmitMode(12, 20240105));
            Assert.Equal(0, bll.GetSalesRoomSubmitMode(13, 20240105));
            // A task at status 999 does not count, so room 13 stays at mode 0.
            Sql("INSERT INTO DataUrge_Task (sysId, GroupID, SaleDate, SysDataType, TaskStatusID) VALUES (2, 6, 20240105, 0, 999); INSERT INTO DataUrge_TaskRoom (sysId, SalesRoomID) VALUES (2, 13)");
            Assert.Equal(0, bll.GetSalesRoomSubmitMode(13, 20240105));

            Assert.True(bll.ProcessClose("20240105"));
            Assert.False(bll.ProcessClose("20240106"));
            // ProcessCloseOnSale is true for room 12 on the closed date and false on another date.
            Assert.False(bll.ProcessCloseOnSale("20240106", "12"));
            Assert.True(bll.ProcessCloseOnSale("20240105", "12"));
            Assert.False(bll.ProcessCloseOnSale("20240106", "13"));

            // Room 12 may be submitted by group 6 on a date with no rows and by its own group 5,
            // but not by group 6 on the planned date.
            Assert.True(bll.CanSubmitByGroup("20240107", "12", "6"));
            Assert.True(bll.CanSubmitByGroup("20240105", "12", "5"));
            Assert.False(bll.CanSubmitByGroup("20240105", "12", "6"));

            bll.WriteSubmitLog("20240105", "12", "u1", "文件损坏");
            Assert.Equal("12 u1 文件损坏", Cell("SELECT SalesRoomID || ' ' || LogUserID || ' ' || LogContent FROM DataUrge_Log"));
        }

        private static string UserPassword(string account)
        {
            // Reads Password from the section "USER=<account>|1" of the server's user file. The
            // default of null is what comes back once the account is deleted.
            return IniHelper.ReadIniData("USER=" + account + "|1", "Password", null, Path.Combine(Servers.FtpRoot, HttpStandIn.Server.UserFile));
        }

        /// <summary>Logs in to the FTP server as the account and stores a file in its home folder.</summary>
        private void Store(string account, string password)
        {
            // A refused login surfaces as a WebException, which the deletion test expects.
            using (FtpHelper ftp = new FtpHelper(Servers.Ftp + "/", account, password))
                ftp.Upload(Put("up.txt", "up"), "up.txt");
        }

        [Fact]
        public void GroupAccountIsCreatedCheckedAndDeleted()
        {
            // Account and zone share a random suffix so runs don't collide on the FTP root.
            string account = "t8" + Guid.NewGuid().ToString("N").Substring(0, 6), zone = "华东" + account;
            BLL_CreateFTPAccount bll = new BLL_CreateFTPAccount();
            string error;
            // Create trims the group name, so " 书城 " yields the folder <zone>-书城.
            Assert.True(bll.Create(account, " 书城 ", zone, out error), error);
            Assert.True(bll.ExistsFtpAccount(account));
            Assert.Equal(zone + "-书城 " + bll.MD.EncryptPassword, Cell("SELECT FtpFolderName || ' ' || EncryptPassword FROM FTPAccount"));
            // The user file holds a password that differs from the stored encrypted value, and the
            // file's password is the one that logs in.
            Assert.NotEqual(UserPassword(account), bll.MD.EncryptPassword);
            Assert.Contains("User", bll.ReadSingleSection(bll.MD));
            // GetNextUserNum equals the number of comma-separated parts in ReadSingleSection's
            // text.
            Assert.Equal((bll.ReadSingleSection(bll.MD).Split(',').Length).ToString(), bll.GetNextUserNum());
            Store(account, UserPassword(account));
            Assert.Equal("up", File.ReadAllText(Path.Combine(Servers.FtpRoot, zone + "-书城", "up.txt")));

            // Refusals are checked in this order: an existing account, then an existing folder (a
            // new account with the same zone and group maps to the same folder), then a group name
            // with a slash.
            Assert.False(bll.Create(account, "书城2", zone, out error));
            Assert.Equal("此Ftp账号已存在!", error);
            Assert.False(new BLL_CreateFTPAccount().Create(account + "b", "书城", zone, out error));
            Assert.Equal("此文件夹已存在!", error);
            Assert.False(new BLL_CreateFTPAccount().Create(account + "c", "书/城", zone, out error));
            Assert.Equal("组名称命名不规范!", error);

            // The password is read before deletion because its section is gone afterwards.
            string password = UserPassword(account);
            Assert.True(bll.DeleteT8Account(out error));
            Assert.False(bll.ExistsFtpAccount(account));
            Assert.Null(UserPassword(account));
            Assert.Throws<WebException>(() => Store(account, password));
        }

        [Fact]
        public void GroupAccountWithAPathInItsZoneNameIsRefused()
        {
            string account = "t8" + Guid.NewGuid().ToString("N").Substring(0, 6), error;
            // A zone containing "../" is refused before anything is created, so neither an account
            // nor a folder outside the FTP root appears.
            Assert.False(new BLL_CreateFTPAccount().Create(account, "书城", "../" + account, out error));
            Assert.Equal("地区名称命名不规范!", error);
            Assert.False(new BLL_CreateFTPAccount().ExistsFtpAccount(account));
            Assert.False(Directory.Exists(Path.Combine(Servers.FtpRoot, "..", account + "-书城")));
        }

        [Fact]
        public void GroupAccountIsCreatedStepByStep()
        {
            string account = "t8" + Guid.NewGuid().ToString("N").Substring(0, 6);
            BLL_CreateFTPAccount bll = new BLL_CreateFTPAccount();
            // CreateT8Account works from the fields set on bll.MD without Create, and the
            // encrypted value itself serves as the login password.
            bll.MD.FtpAccount = account;
            bll.MD.FtpFolderName = "西南-" + account;
            bll.MD.EncryptPassword = RijndaelCrypt.Encrypt("pw");
            string error;
            Assert.True(bll.CreateT8Account(out error), error);
            Assert.True(bll.ExistsFtpAccount(account));
            Store(account, bll.MD.EncryptPassword);
            Assert.True(File.Exists(Path.Combine(Servers.FtpRoot, "西南-" + account, "up.txt")));
        }
    }
}
