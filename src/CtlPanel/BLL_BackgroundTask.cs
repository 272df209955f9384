/*
 * Starts, ends and schedules background tasks, and runs a message poller. The RunBackgroundTask
 * overloads all lead to one method that can first check the task's schedule row, then sends an
 * Update command on a registered worker thread. EndBackgroundTask unregisters that thread by the
 * same name and sends a Delete. SubscribeSysMessage starts an endless loop that checks for new
 * versions and hands queued texts to a callback. dicMsg is the queue shared by that loop,
 * CheckUpgrage and the public GetSystemMessage, and every access to it holds its lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBModel.CtlPanel;
using OBDAL.CtlPanel;
using System.Data;
using OBModel.DataEnter;
using CommonLib;
using PELTEZO.Common;
using OBModel;
using System.Threading;
namespace PELTEZO.CtlPanel
{
    public class BLL_BackgroundTask : BLL_OB<MD_BackgroundTask, DAL_BackgroundTask>
    {
        public void RunBackgroundTask(int TaskID, string Sender)
        {
            RunBackgroundTask(TaskID, "", Sender,true);
        }

        public void RunBackgroundTask(int TaskID, string TaskParams, string Sender)
        {
            RunBackgroundTask(TaskID, TaskParams, Sender, true);
        }


        public void RunBackgroundTask(int TaskID ,string Sender,bool checkRun)
        {
            RunBackgroundTask(TaskID, "", Sender, checkRun);
        }

        /// <summary>
        /// When checkRun is false the schedule check is skipped, so the task is sent even if it
        /// already ran today.
        /// </summary>
        public void RunBackgroundTask(int TaskID,string TaskParams,string Sender, bool checkRun)
        {

            if (checkRun && !CheckToRun(TaskID)) return;

            // A fresh model is built instead of reusing MD because the lambda runs later on
            // another thread, and later calls that change MD do not alter what this worker sends.
            MD_BackgroundTask md = new MD_BackgroundTask();
            md.Sender = Sender;
            md.BackgroundTaskID = TaskID;
            md.UserName = BLL_GlbFunc.UserInfo.userName;
            md.ProcedureParams = TaskParams;
            md.CmdType = (int)MD_Cmd.Update;

            // The name embeds TaskID so that EndBackgroundTask can rebuild the same string to
            // unregister this worker.
            OBThread.RegisterThread("后台任务[" + TaskID + "]", () =>
            {
                try
                {
                    UpDate(md);
                }
                catch (Exception ex)
                {
                    // Errors only reach the console, because the caller has already returned.
                    System.Console.Write(ex.Message);
                }
                finally
                {
                    OBThread.UnRegisterThread();
                }
            }
            );

        }


        public void EndBackgroundTask(int TaskID)
        {
            OBThread.UnRegisterThread("后台任务[" + TaskID + "]");
            MD.BackgroundTaskID = TaskID;
            MD.UserName = BLL_GlbFunc.UserInfo.userName;
            MD.CmdType = (int)MD_Cmd.Delete;

            UpDate(MD);
        }


        /// <summary>
        /// Returns false when no row exists, and for TypeID 1 when StartTime falls on today's date.
        /// Example: a TypeID 1 task started yesterday at 23:50 runs, but one started today at 08:00
        /// does not. Other TypeIDs and a null StartTime run.
        /// </summary>
        private bool CheckToRun(int TaskID)
        {
            MD.BackgroundTaskID = TaskID;
            MD.CmdType = (int)MD_Cmd.SelectBy;

            DataTable dt = GetDataTable(MD);

            if (dt.Rows.Count <= 0) return false;

            if (Convert.ToInt16(dt.Rows[0]["TypeID"]) == 1)  // 单次
            {
                if (dt.Rows[0]["StartTime"] != DBNull.Value)
                {
                    if (Convert.ToDateTime(dt.Rows[0]["StartTime"]).Date == DateTime.Now.Date)
                    {
                        return false;
                    }
                }
            }


            return true;

        }

        /// <summary>
        /// Maps message text to 0 (not yet delivered) or 1 (delivered). Entries are never removed
        /// and keys are unique, so a given text reaches the callback at most once per instance.
        /// </summary>
        Dictionary<string, int> dicMsg = new Dictionary<string, int>();


        public delegate void HandlerSysMessage(string msg);


        /// <summary>
        /// The thread is a background thread, so it does not keep the process alive. Its loop never
        /// returns, so each call adds another poller.
        /// </summary>
        public void SubscribeSysMessage(HandlerSysMessage fun)
        {
            Thread th = new Thread(new ParameterizedThreadStart(msgfun));
            th.IsBackground = true;
            th.Start(fun);

        }

        private void msgfun(object obj)
        {
            GetSystemMessage((HandlerSysMessage)obj);
        }

        void GetSystemMessage(HandlerSysMessage fun)
        {
            // Starts 30 seconds in the past so the first pass checks for upgrades at once. With
            // the 5-second sleeps, later checks come about every 30 to 35 seconds.
            DateTime timer = System.DateTime.Now.AddSeconds(-30);
            while (true)
            {
                if (DateTime.Now.Subtract(timer).TotalSeconds > 30)
                {
                    CheckUpgrage();
                    timer = DateTime.Now;
                }

                string msg = null;
                // Each pass takes and marks one undelivered entry, so three pending texts finish
                // about 10 seconds after the first.
                lock (dicMsg)
                foreach (string key in dicMsg.Keys)
                {

                    if (dicMsg[key] == 0)
                    {
                        msg = key;
                        dicMsg[key] = 1;
                        break;

                    }
                }
                // The callback runs outside the lock, so a slow callback does not block the other
                // writers.
                if (msg != null) fun(msg);
                Thread.Sleep(5000);
            }


        }



        int checkUpdateFailTimes = 0;


        void CheckUpgrage()
        {
            string Msg = "";
            //检测系统升级
            using (BLL_SysUpdate bll = new BLL_SysUpdate())
            {
                try
                {
                    String verNum = bll.GetNewVersion(null);
                    if (!String.IsNullOrEmpty(verNum)) Msg = String.Format("检测到新版本[{0}]，请及时升级！", verNum);
                    checkUpdateFailTimes = 0;
                }
                catch
                {
                    // The fifth straight failure, about two minutes after the first, queues the
                    // warning and restarts the count. Since that text then stays a key, the
                    // warning is not shown again.
                    checkUpdateFailTimes++;
                    if (checkUpdateFailTimes >= 5)
                    {
                        Msg = "系统可能无法升级，请与系统管理员联系!";
                        checkUpdateFailTimes = 0;
                    }

                }

                // An empty Msg means no new version and no warning, so nothing is queued.
                lock (dicMsg) if (!dicMsg.ContainsKey(Msg) && !String.IsNullOrEmpty(Msg)) dicMsg.Add(Msg, 0);
            }
        }

        /// <summary>
        /// Merges the current user's message bodies from an UpDateBy query into the same queue.
        /// Errors are swallowed, and rows added before the error are kept.
        /// </summary>
        public void GetSystemMessage()
        {
            try
            {
                Monitor.Enter(dicMsg);
                MD.UserID = BLL_GlbFunc.UserInfo.userID;
                MD.CmdType = (int)MD_Cmd.UpDateBy;
                DataTable dt = GetDataTable(MD);
                foreach (DataRow row in dt.Rows)
                {
                    string msg = row["MessageBody"].ToString();
                    if (!dicMsg.ContainsKey(msg) && !String.IsNullOrEmpty(msg)) dicMsg.Add(msg, 0);
                }

            }
            catch
            {

            }
            finally
            {
                Monitor.Exit(dicMsg);
            }
        }
    }
}
