/*
 * Tests BLL_BackgroundTask, BLL_SysUpdate and BLL_OBService against the database and against the
 * FTP root and HTTP URL that Servers provides. Task runs and message delivery happen on other
 * threads, so the tests poll with WaitFor instead of asserting straight after a call. Each test
 * runs as user u1, named zhang in the constructor, and that name is what runs write into UserName.
 * Update tests create a fresh folder on the FTP server and point the x86 update setting at it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using CommonLib;
using OBModel;
using PELTEZO;
using PELTEZO.Common;
using PELTEZO.CtlPanel;
using Xunit;

namespace PELTEZO.Tests
{
    public class BackgroundTaskTests : TestDb
    {
        private static readonly string Base = AppDomain.CurrentDomain.BaseDirectory;

        public BackgroundTaskTests()
        {
            BLL_GlbFunc.SetUserInfo(new MD_User("u1", "zhang", "pw", "数据部"));
        }

        private static string Cell(string sql)
        {
            return BLL_GlbFunc.TestGetTable(sql).Rows[0][0].ToString();
        }

        /// <summary>
        /// Polls up to 150 times at 100 ms, about 15 seconds, then asserts once more so that a
        /// timeout fails the test.
        /// </summary>
        private static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 150 && !done(); i++)
                Thread.Sleep(100);
            Assert.True(done());
        }

        /// <summary>
        /// Renders Sender/UserName/ProcedureParams with '-' for NULL. An untouched row reads -/-/-,
        /// and a run with no parameters leaves the part after the last slash empty.
        /// </summary>
        private static string TaskRow(int id)
        {
            return Cell("SELECT IFNULL(Sender, '-') || '/' || IFNULL(UserName, '-') || '/' || IFNULL(ProcedureParams, '-') FROM Sys_BackgroundTask WHERE BackgroundTaskID = " + id);
        }

        /// <summary>An update folder on the tests' FTP server holding SysUpdate.xml of the version and the files given; the setting points at it.</summary>
        private static string UpgradeFolder(string version, params string[] files)
        {
            // A random folder name keeps each test's update files apart. A null version leaves
            // SysUpdate.xml out, and file paths may include subfolders, which are created first.
            string name = "upd_" + Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(Servers.FtpRoot, name));
            if (version != null)
                File.WriteAllText(Path.Combine(Servers.FtpRoot, name, "SysUpdate.xml"), "<System><Version>" + version + "</Version></System>");
            foreach (string f in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(Servers.FtpRoot, name, f)));
                File.WriteAllText(Path.Combine(Servers.FtpRoot, name, f), "new " + f);
            }
            // Only the x86 setting is written here. The update test turns AnyCpu on to show that
            // the other setting is read instead.
            GlbFuncIntf.WriteCfgByString("UpgradeDir_x86_Ftp", Servers.Ftp + "/" + name + "/");
            return name;
        }

        [Fact]
        public void RunRecordsEachRunOnTheTaskRowAndEndRecordsTheEnd()
        {
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_BackgroundTask (BackgroundTaskID, TypeID) VALUES (1, 2), (2, 2), (3, 2), (4, 2)");
            BLL_BackgroundTask bll = new BLL_BackgroundTask();
            // There are four overloads: sender; parameters and sender; sender and a bool;
            // parameters, sender and a bool. Each run fills StartTime, Sender, UserName and
            // ProcedureParams on its own row.
            bll.RunBackgroundTask(1, "s1");
            bll.RunBackgroundTask(2, "p=2", "s2");
            bll.RunBackgroundTask(3, "s3", false);
            bll.RunBackgroundTask(4, "p=4", "s4", true);
            WaitFor(() => Cell("SELECT COUNT(*) FROM Sys_BackgroundTask WHERE StartTime IS NOT NULL") == "4");
            Assert.Equal(new[] { "s1/zhang/", "s2/zhang/p=2", "s3/zhang/", "s4/zhang/p=4" }, new[] { 1, 2, 3, 4 }.Select(TaskRow));
            // Ending one task sets EndTime on that row only.
            bll.EndBackgroundTask(2);
            Assert.Equal("2", Cell("SELECT GROUP_CONCAT(BackgroundTaskID) FROM Sys_BackgroundTask WHERE EndTime IS NOT NULL"));
        }

        [Fact]
        public void RunOnceTaskRunsOncePerDayUnlessTheCheckIsOffAndAnUnknownTaskNever()
        {
            // TypeID 1 tasks run once per day. Task 1 started today and must stay as it is, task 2
            // started yesterday and runs again, and id 9 has no row, so nothing runs or is
            // inserted for it.
            BLL_GlbFunc.ExecuteNonQuery(@"INSERT INTO Sys_BackgroundTask (BackgroundTaskID, TypeID, Sender, StartTime) VALUES
                (1, 1, 'old', datetime('now', 'localtime')), (2, 1, 'old', datetime('now', 'localtime', '-1 day'))");
            BLL_BackgroundTask bll = new BLL_BackgroundTask();
            bll.RunBackgroundTask(9, "new");
            bll.RunBackgroundTask(1, "new");
            bll.RunBackgroundTask(2, "new");
            // Once task 2's row has changed, the short sleep gives any run of task 1 time to show
            // before the check that it did not run.
            WaitFor(() => TaskRow(2) == "new/zhang/");
            Thread.Sleep(200);
            Assert.Equal("old/-/-", TaskRow(1));
            Assert.Equal("0", Cell("SELECT COUNT(*) FROM Sys_BackgroundTask WHERE BackgroundTaskID = 9"));
            // Passing false turns the once-per-day check off, so task 1 runs a second time the
            // same day.
            bll.RunBackgroundTask(1, "forced", false);
            WaitFor(() => TaskRow(1) == "forced/zhang/");
        }

        [Fact]
        public void TaskStillRunningIsRefusedUntilItIsEnded()
        {
            BLL_GlbFunc.ExecuteNonQuery("INSERT INTO Sys_BackgroundTask (BackgroundTaskID, TypeID) VALUES (5, 2)");
            ManualResetEvent running = new ManualResetEvent(false);
            // A thread registered under this name stands for a run still in progress: the run
            // below is expected to be refused while it exists. The thread blocks on the event
            // until the end of the test.
            Assert.True(OBThread.RegisterThread("后台任务[5]", () => running.WaitOne()));
            BLL_BackgroundTask bll = new BLL_BackgroundTask();
            bll.RunBackgroundTask(5, "second", false);
            Thread.Sleep(300);
            Assert.Equal("-/-/-", TaskRow(5));
            // EndBackgroundTask records the end time and the user. After it, the same task can
            // start again even though the registered thread is still waiting.
            bll.EndBackgroundTask(5);
            Assert.Equal("zhang", Cell("SELECT UserName FROM Sys_BackgroundTask WHERE EndTime IS NOT NULL"));
            bll.RunBackgroundTask(5, "third", false);
            WaitFor(() => TaskRow(5) == "third/zhang/");
            // Releases the blocked thread so that it does not outlive the test.
            running.Set();
        }

        [Fact]
        public void SubscriberGetsTheUsersNewMessagesAndTheUpdateNoticeFromItsThread()
        {
            // Version 9.9 on the server against a local 1.0 produces an update notice. Only u1's
            // message is delivered, because the other belongs to u2.
            UpgradeFolder("9.9");
            new BLL_SysUpdate().WriteLocalCfgVersion("1.0");
            BLL_GlbFunc.SendSystemMessage("u1", "请审核");
            BLL_GlbFunc.SendSystemMessage("u2", "别人的");
            List<string> got = new List<string>();
            BLL_BackgroundTask bll = new BLL_BackgroundTask();
            int caller = Thread.CurrentThread.ManagedThreadId, from = caller;
            // The callback runs on another thread, so the list is locked. The thread id is
            // recorded so it can be compared with the caller's.
            bll.SubscribeSysMessage(m => { lock (got) { got.Add(m); from = Thread.CurrentThread.ManagedThreadId; } });
            bll.GetSystemMessage();
            WaitFor(() => { lock (got) return got.Count == 2; });
            // The notice and the message may arrive in either order, so they are sorted ordinally
            // before comparing.
            Assert.Equal(new[] { "检测到新版本[9.9]，请及时升级！", "请审核" }, got.OrderBy(m => m, StringComparer.Ordinal));
            Assert.NotEqual(caller, from);
            // Delivering the message marks it read.
            Assert.Equal("1", Cell("SELECT GROUP_CONCAT(IsRead) FROM Sys_Message WHERE ToUserID = 'u1'"));
        }

        [Fact]
        public void UpdateFetchesTheNewVersionFilesAndToolsFromTheUpdateFolder()
        {
            // Guid-based names keep this test's file and tool folder in the application folder
            // apart from any others. All of them are deleted at the end.
            string tool = Guid.NewGuid().ToString("N"), file = "f" + tool + ".txt";
            string folder = UpgradeFolder("2.0", file, "Tools/" + tool + "/t.txt");
            // A local copy of the file shows that updating keeps the old content under a .tmp
            // suffix and writes the new content in its place.
            File.WriteAllText(Base + file, "old");
            List<int> steps = new List<int>();
            List<string> log = new List<string>();
            using (BLL_SysUpdate bll = new BLL_SysUpdate())
            {
                Assert.Equal(Servers.Ftp + "/" + folder + "/", bll.UpgradeDir_Ftp);
                // With AnyCpu set to 1 the AnyCpu folder is used. It is set back to 0 before
                // updating, so the x86 folder with version 2.0 is the one fetched.
                GlbFuncIntf.WriteCfgByString("AnyCpu", "1");
                GlbFuncIntf.WriteCfgByString("UpgradeDir_AnyCpu_Ftp", Servers.Ftp + "/any/");
                Assert.Equal(Servers.Ftp + "/any/", bll.UpgradeDir_Ftp);
                GlbFuncIntf.WriteCfgByString("AnyCpu", "0");
                bll.WriteLocalCfgVersion("1.0");
                // GetNewVersion returns the server version when it is newer than the local one,
                // and an empty string when they are equal, as the next test shows.
                Assert.Equal("2.0", bll.GetNewVersion(null));
                bll.SystemUpdate(steps.Add, log.Add);
            }
            Assert.Equal("new " + file, File.ReadAllText(Base + file));
            Assert.Equal("old", File.ReadAllText(Base + file + ".tmp"));
            Assert.Equal("new Tools/" + tool + "/t.txt", File.ReadAllText(Path.Combine(Base, "Tools", tool, "t.txt")));
            // Afterwards the local config holds the new version and an Upgraded flag of 1.
            // Progress starts 5, 10, 15, 20, 30, 40, and the last log line reports the synced
            // version.
            Assert.Equal(new[] { "2.0", "1" }, new[] { "SystemVersion", "Upgraded" }.Select(k => GlbFuncIntf.ReadLocalCfgAsString(k, "")));
            Assert.Equal(new[] { 5, 10, 15, 20, 30, 40 }, steps.Take(6));
            Assert.Equal("同步服务器程序版本[2.0]成功", log.Last());
            File.Delete(Base + file);
            File.Delete(Base + file + ".tmp");
            Directory.Delete(Path.Combine(Base, "Tools", tool), true);
        }

        [Fact]
        public void UpdateWithNoNewerVersionKeepsTheVersionAndAFolderWithoutSysUpdateIsRefused()
        {
            UpgradeFolder("1.0");
            using (BLL_SysUpdate bll = new BLL_SysUpdate())
            {
                bll.WriteLocalCfgVersion("1.0");
                Assert.Equal("", bll.GetNewVersion(null));
                // With equal versions SystemUpdate leaves the local version as it was.
                bll.SystemUpdate(v => { }, m => { });
                Assert.Equal("1.0", GlbFuncIntf.ReadLocalCfgAsString("SystemVersion", ""));
                // An update folder without SysUpdate.xml makes GetNewVersion throw with a fixed
                // message.
                UpgradeFolder(null);
                Assert.Equal("系统无法升级，请与系统管理员联系！", Assert.Throws<Exception>(() => bll.GetNewVersion(null)).Message);
            }
        }

        [Fact]
        public void CrawlerServiceBuildsOneBookOrGivesTheError()
        {
            // CreateInstance returns the same instance until DisConnect, and after Connect it
            // returns a new one. The old instance still works and picks up each OBServiceUrl
            // change made after it was created.
            BLL_OBService service = BLL_OBService.CreateInstance();
            Assert.Same(service, BLL_OBService.CreateInstance());
            BLL_OBService.DisConnect();
            BLL_OBService.Connect();
            Assert.NotSame(service, BLL_OBService.CreateInstance());
            string err;
            GlbFuncIntf.WriteCfgByString("OBServiceUrl", Servers.Http.Url);
            // The price comes back as text and the title empty from the test server. On failure
            // the method returns null and fills err.
            Book book = (Book)service.CrawlerOneBook("9787020002207", 25.5, "1,3", out err);
            Assert.Equal("", err);
            Assert.Equal(new[] { "9787020002207", "25.5", "" }, new[] { book.ISBN, book.Price, book.Title });
            GlbFuncIntf.WriteCfgByString("OBServiceUrl", Servers.Http.Url + "/none");
            Assert.Null(service.CrawlerOneBook("9787020002207", 25.5, "1", out err));
            Assert.NotEqual("", err);
        }
    }
}
