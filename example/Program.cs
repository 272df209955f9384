/*
 * The program runs its steps in a fixed order. It creates the data folder, opens the database,
 * loads settings and clears temporary files. It then seeds one department, user, menu and right,
 * logs that user in and lists the user's menus. Finally it saves and reads back a setting and
 * prints a book week. The login result is read back from the static BLL_GlbFunc.UserInfo.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using OBModel;
using PELTEZO;

namespace Example
{
    /// <summary>Opens the database named in App.config, logs a user in and runs a few jobs.</summary>
    internal static class Program
    {
        private static int Main()
        {
            // The folder is created before InitMainDB runs; CreateDirectory leaves a folder that
            // already exists unchanged.
            Directory.CreateDirectory(ConfigurationManager.AppSettings["DataSource"]);
            string error = BLL_GlbFunc.InitMainDB();
            // InitMainDB returns null on success and an error text otherwise; on error the program
            // exits with code 1 and runs no further steps.
            if (error != null)
            {
                Console.WriteLine("cannot open the database: " + error);
                return 1;
            }
            BLL_GlbFunc.InitSystemConfig();
            BLL_GlbFunc.ClearTempDirectory();
            // INSERT OR IGNORE skips a row that would clash with an existing key, so running the
            // program again adds no duplicate seed rows.
            BLL_GlbFunc.ExecuteNonQuery("INSERT OR IGNORE INTO Sys_Dept VALUES (1, '数据部')");
            BLL_GlbFunc.ExecuteNonQuery("INSERT OR IGNORE INTO Sys_User (User_Id, User_Name, user_pwd, dept_id) VALUES ('u1', 'demo', 'secret', 1)");
            BLL_GlbFunc.ExecuteNonQuery("INSERT OR IGNORE INTO Sys_Menu VALUES (1, '数据导入', 0, 'FrmImport', 1)");
            // Links user u1 to menu 1, both seeded above.
            BLL_GlbFunc.ExecuteNonQuery("INSERT OR IGNORE INTO Sys_UserRight VALUES ('u1', 1)");

            BLL_User login = new BLL_User();
            login.md.userName = "demo";
            login.md.userPwd = "secret";
            // C# evaluates the operands from left to right, so GetUserInfo runs before
            // BLL_GlbFunc.UserInfo is read later on this line.
            Console.WriteLine("login: " + login.GetUserInfo() + " (0 is ok), user " + BLL_GlbFunc.UserInfo.userName + " of " + BLL_GlbFunc.UserInfo.deptName);
            foreach (DataRow row in login.GetUserMenuList().Rows)
                Console.WriteLine("menu: " + row["MenuName"]);

            // Saves the setting and then reads it back through GetConfigJsonString to show the
            // stored value.
            BLL_GlbFunc.SaveUserConfigInfo("RunCrawler", false);
            Console.WriteLine("setting RunCrawler: " + BLL_GlbFunc.GetConfigJsonString("RunCrawler"));
            Console.WriteLine("book week of 2026-12-14: " + BLL_GlbFunc.GetBookDate("2026-12-14"));
            BLL_GlbFunc.Dispose();
            return 0;
        }
    }
}
