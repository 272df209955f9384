/*
 * Downloads the files of a sub-task through BLL_FtpService and moves sub-tasks between states. The
 * server folder is read once in the constructor, and callers set localFileFolder before
 * DownLoadFile. For each file row, DownLoadFile first tries a zipped copy unpacked in the temp
 * folder and falls back to the plain file. Every method works on one shared MD_DataDpt_Flat model,
 * changing CmdType and ids on it before each base-class call, so values left by one call remain
 * for the next.
 */
using System;
using System.Data;
using OBModel;
using OBDAL;
using System.IO;
using CommonLib;
using PELTEZO.Common;

namespace PELTEZO
{
    /// <summary>
    /// BLL_DataDpt_Flat 的摘要说明
    /// </summary>
    public class BLL_DataDpt_Flat : BLL_OB<MD_DataDpt_Flat, DAL_DataDpt_Flat>
    {
        /// <summary>
        /// Remote folder read in the constructor; a trailing '/' is trimmed before each file name
        /// is appended.
        /// </summary>
        private string ServerFileFolder;
        /// <summary>
        /// 文件夹
        /// </summary>
        private string LocalFileFolder;
        public string localFileFolder
        {
            get
            {
                return LocalFileFolder;
            }
            set
            {
                // Ensures a trailing backslash so file names can be appended directly, e.g.
                // "D:\in" becomes "D:\in\"; an empty value stays empty, so downloads then use
                // paths relative to the working directory.
                if (value != "" && value.Substring(value.Length - 1, 1) != "\\")
                {
                    value += "\\";
                }
                LocalFileFolder = value;
            }
        }
        private MD_DataDpt_Flat Task = new MD_DataDpt_Flat();
        public MD_DataDpt_Flat _task
        {
            get { return this.Task; }
            set { this.Task = value; }
        }
        public BLL_DataDpt_Flat()
        {
            // Construction needs database access: CmdType 1 returns the server folder as a scalar.
            Task.CmdType = 1;
            ServerFileFolder = BLL_GlbFunc.ExecuteScalar(Task).ToString();
        }

        /// <summary>
        /// 获得备注信息
        /// </summary>
        /// <returns></returns>
        public DataTable getRemarkInfo()
        {
            Task.CmdType = MD_DataDpt_Flat.Dt_Sup_Remark;
            return GetDataTable(Task);
        }

        /// <summary>
        /// Tells whether sysdesc is an allowed next step from currstate and pairs with
        /// ChangeSysState: for "数据" rows, "数据转入完毕" is allowed only from 700, and ChangeSysState
        /// then writes 800. Likewise "数据处理完毕" needs 800 and "预入库完成" needs 600. "任务强制取消" is allowed
        /// from any positive state except 999. "删除预入库数据" and unknown texts give false. For other
        /// data types, only "数据处理完毕" is allowed, whatever the state.
        /// </summary>
        public bool GetNextStateDesc(int currstate, string sysdesc, string datatype)
        {
            if (datatype == "数据")
            {
                if (sysdesc == "数据转入完毕")
                {
                    return 700 == currstate;
                }
                else if (sysdesc == "数据处理完毕")
                {
                    return 800 == currstate;
                }
                else if (sysdesc == "预入库完成")
                {
                    return 600 == currstate;
                }
                else if (sysdesc == "任务强制取消")
                {
                    return 999 != currstate && currstate > 0;
                }
            }
            else
            {
                if (sysdesc == "数据处理完毕")
                {
                    return true;
                }
                return false;
            }
            return false;
        }

        /// <summary>
        /// 改变摘要中子任务的状态
        /// </summary>
        /// <param name="sysid"></param>
        /// <param name="supid"></param>
        /// <param name="sysdesc"></param>
        /// <param name="datatype"></param>
        public void ChangeSysState(int sysid, int supid, string sysdesc, string datatype)
        {
            // Maps the description to the state to store; any other text throws before the model
            // is touched.
            int state = 0;
            if (sysdesc == "数据转入完毕")
            {
                state = 800;
            }
            else if (sysdesc == "数据处理完毕")
            {
                state = 900;
            }
            else if (sysdesc == "任务强制取消")
            {
                state = 999;
            }
            else if (sysdesc == "预入库完成")
            {
                state = 700;
            }
            else if (sysdesc == "删除预入库数据")
            {
                state = 100;
            }
            else
            {
                throw new Exception("未定义任务状态");
            }

            //对中间表的状态进行修改
            Task.CmdType = MD_DataDpt_Flat.Del_BySysId;
            Task.sysId = sysid;
            Task.supId = supid;
            Task.stateId = state;
            // The new state is written through the delete call with the Del_BySysId command, keyed
            // by sysId and supId.
            Delete(this.Task);
        }

        /// <summary>
        /// 是否包含供应商的数据
        /// </summary>
        /// <param name="supid"></param>
        /// <param name="sysid"></param>
        /// <returns></returns>
        public bool ifSupCount(int supid, int sysid)
        {
            Task.supId = supid;
            Task.sysId = sysid;
            // The shared model is replaced by the fetched one, so later calls on this instance see
            // its values.
            Task = GetModel(this.Task);
            return Task.supCommitCount > 0;
        }

        /// <summary>
        /// 从服务器上下载子任务涉及到的所有文件
        /// </summary>
        /// <param name="supid"></param>
        /// <param name="sysid"></param>
        /// <param name="bookdate"></param>
        /// <param name="isupstate"></param>
        public int DownLoadFile(int supid, int sysid, int bookdate, bool isupstate)
        {
            // Each returned row describes one file of the sub-task by FileID and FileExt; the row
            // count is the return value, 0 when there are none.
            Task.CmdType = MD_DataDpt_Flat.Dt_Files_Qry;
            Task.sysId = sysid;
            DataTable dt = GetDataTable(Task);


            //本地文件名
            string LocalFileName = "";
            //服务器文件名
            string ServerFileName = "";
            string FileId = "";
            BLL_GlbFunc.ClearTempDirectory();
            foreach (DataRow row in dt.Rows)
            {
                FileId = row["FileID"].ToString().Trim();
                // Names depend on FileID. With sysid 42, supid 7, bookdate 15 and extension xls,
                // an empty FileID gives server "42.xls" and local "7_15_42.xls", while FileID "A"
                // gives "42_A.xls" and "7A_15_42.xls".
                if (FileId == "")
                {
                    ServerFileName = string.Format("{0}.{1}", sysid, row["FileExt"]);
                    LocalFileName = string.Format("{0}_{1}_{2}.{3}", supid, bookdate, sysid, row["FileExt"]);
                }
                else
                {
                    ServerFileName = string.Format("{0}_{1}.{2}", sysid, FileId, row["FileExt"]);
                    LocalFileName = string.Format("{0}{1}_{2}_{3}.{4}", supid, FileId, bookdate, sysid, row["FileExt"]);
                }

                //优先下载压缩文件，如果不存在再下载原文件，可以减少下载文件的次数
                if (DownLoadZipFile(ServerFileFolder.TrimEnd(new char[] { '/' }) + "/" + ServerFileName + ".zip"))
                {
                    // DownLoadZipFile unpacked the archive in the temp folder under the server
                    // file name, so the file is copied from there, overwriting any local copy.
                    File.Copy(BLL_GlbVar.Glb_TempFileDir + @"\" + ServerFileName, LocalFileFolder + LocalFileName, true);
                }
                else
                {
                    PELTEZO.Common.BLL_FtpService.DownloadFile(
                    ServerFileFolder.TrimEnd(new char[] { '/' }) + "/" + ServerFileName,
                    LocalFileFolder + LocalFileName, 1);
                }

                // The local path is checked after either branch, and the loop stops with an
                // exception at the first missing file, before any state update.
                if (!File.Exists(LocalFileFolder + LocalFileName))
                {
                    throw new Exception("下载文件[" + Path.GetFileName(LocalFileName) + "]失败");
                }
            }

            // Runs only when isupstate is set; the model still carries the sysId set at the start
            // of this method.
            if (isupstate)
            {
                //修改中间表的状态
                Task.CmdType = MD_DataDpt_Flat.Up_FileState;
                Task.userId = BLL_GlbFunc.UserInfo.userID;
                UpDate(Task);
            }
            return dt.Rows.Count;
        }

        /// <summary>
        /// 根据压缩文件名，下载远程服务器上的压缩文件，并解压到本地
        /// </summary>
        /// <param name="zipFile"></param>
        private bool DownLoadZipFile(string zipFile)
        {
            //压缩文件放到Temp文件夹中
            string LocalPath = BLL_GlbVar.Glb_TempFileDir + @"\" + Path.GetFileName(zipFile);
            // Any failure in download or unzip returns false, so DownLoadFile falls back to the
            // plain file.
            try
            {
                // A leftover archive of the same name is deleted first, so the download writes a
                // fresh copy.
                if (File.Exists(LocalPath))
                {
                    File.Delete(LocalPath);
                }
                //下载压缩文件
                PELTEZO.Common.BLL_FtpService.DownloadFile(
                              zipFile,
                              LocalPath, 1);
                //解压并重命名文件名，删除压缩文件
                ZipHelper.UnZipSingleFile(LocalPath, BLL_GlbVar.Glb_TempFileDir, Path.GetFileNameWithoutExtension(LocalPath));
                return true;
            }
            catch { return false; }
        }
    }
}
