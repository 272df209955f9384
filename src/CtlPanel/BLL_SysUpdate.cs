/*
 * Checks an FTP upgrade directory for a different program version and installs its files into the
 * application's base directory. GetNewVersion downloads SysUpdate.xml and compares its
 * System.Version node with the locally stored SystemVersion. SystemUpdate calls it first, then
 * empties and refills an UpdateTmp staging folder with every plainly named file from the server
 * directory. Next it moves each existing target aside as .tmp, copies the staged file in, and
 * records the version once the loop has finished. The Tools subtree is fetched last, while
 * progress numbers go to notify and text goes to loginfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBModel.CtlPanel;
using OBDAL.CtlPanel;
using System.IO;
using CommonLib;
using System.Xml;
using OBModel;
using PELTEZO.Common;

namespace PELTEZO.CtlPanel
{
    /// <summary>
    /// Dispose is empty, and implementing IDisposable lets callers such as CheckUpgrage create the
    /// object in a using block.
    /// </summary>
    public class BLL_SysUpdate : IDisposable
    {

        public delegate void OnLogInfo(String message);

        /// <summary>
        /// Set by each GetNewVersion call and read by LogInfo. A null callback turns logging off.
        /// </summary>
        OnLogInfo _loginfo;

        void LogInfo(String message)
        {
            if (_loginfo != null) _loginfo(message);
        }

        /// <summary>
        /// Re-read from configuration on every access. Only an AnyCpu setting of "1" switches to
        /// the AnyCpu directory key, and any other value keeps the x86 key.
        /// </summary>
        public string UpgradeDir_Ftp
        {
            get
            {
                string upgradedir_Ftp = GlbFuncIntf.ReadCfgAsString(BLL_GlbVar.UpgradeDir_x86_Ftp, "ftp://192.168.0.8/01-SystemUpgrade/01-App/01-新OB升级_x86/");
                if (GlbFuncIntf.ReadCfgAsString("AnyCpu", "0") == "1")
                {
                    upgradedir_Ftp = GlbFuncIntf.ReadCfgAsString(BLL_GlbVar.UpgradeDir_AnyCpu_Ftp, "ftp://192.168.0.8/01-SystemUpgrade/01-App/02-新OB升级_AnyCpu/");
                }

                return upgradedir_Ftp;
            }
        }


        /// <summary>
        /// The &amp;&amp; short-circuits, so nothing is downloaded when the listing lacks
        /// SysUpdate.xml. The file goes to the base directory, where GetNewVersion reads it.
        /// </summary>
        private Boolean checkUpgradeValid()
        {
            string chkFile = AppDomain.CurrentDomain.BaseDirectory + "SysUpdate.xml";

            return
            BLL_FtpService.GetFileList(UpgradeDir_Ftp).Contains("SysUpdate.xml") &&
            BLL_FtpService.DownloadFile(
            UpgradeDir_Ftp.TrimEnd('/') +
            "/SysUpdate.xml", chkFile
            );

        }

        /// <summary>
        /// Throws when the check fails. Returns an empty string when the node is missing or matches
        /// the local version, and otherwise the server's text. Any textual difference counts, so
        /// server 2.0 against local 2.1 returns 2.0.
        /// </summary>
        public string GetNewVersion(OnLogInfo loginfo)
        {
            _loginfo = loginfo;

            if (!checkUpgradeValid())
            {
                throw new Exception("系统无法升级，请与系统管理员联系！");
            }
            LogInfo("连接服务器成功");

            string chkFile = AppDomain.CurrentDomain.BaseDirectory + "SysUpdate.xml";

            if (File.Exists(chkFile))
            {
                XmlDocument xdc;
                XmlNode node = GlbFuncIntf.getNode(chkFile, "System.Version", out xdc);
                if (node == null)
                {
                    return "";
                }

                // Refreshed here so SystemUpdate can fall back to it when no different version is
                // reported.
                OBSystemType.CurrVersion = GlbFuncIntf.ReadLocalCfgAsString("SystemVersion","");

                if (node.InnerText != OBSystemType.CurrVersion)
                {
                    return node.InnerText;
                }
            }

            return "";
        }

        /// <summary>
        /// Any attribute set other than exactly Normal, such as ReadOnly|Archive, becomes Normal,
        /// which clears read-only along with every other flag.
        /// </summary>
        private void RemoveFileReadOnly(FileInfo file)
        {
            if (file.Attributes != FileAttributes.Normal)
            {
                file.Attributes = FileAttributes.Normal;
            }
        }

        private void RemoveFileReadOnly(string filename)
        {
            if (File.GetAttributes(filename) != FileAttributes.Normal)
            {
                File.SetAttributes(filename, FileAttributes.Normal);
            }
        }


        /// <summary>
        /// Returns the whole directory listing, which the earlier check required to contain
        /// SysUpdate.xml, so that file is staged and installed as well.
        /// </summary>
        private List<string> GetToUpdateFiles()
        {
            return BLL_FtpService.GetFileList(UpgradeDir_Ftp);
        }

        /// <summary>
        /// Accepts only a bare name. Empty, ".", "..", names with invalid characters and names with
        /// a directory part are rejected. Example: "../app.exe" fails because Path.GetFileName
        /// yields "app.exe".
        /// </summary>
        private static bool IsPlainFileName(string name)
        {
            return !String.IsNullOrEmpty(name)
                && name != "." && name != ".."
                && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0
                && Path.GetFileName(name) == name;
        }

        public delegate void delNotifyProcess(int value);

        public void SystemUpdate(delNotifyProcess notify, OnLogInfo loginfo)
        {

            try
            {
                notify(5);
                string verNum = GetNewVersion(loginfo);
                // With no different version, the files are re-synced under the current version
                // number.
                if (String.IsNullOrEmpty(verNum)) verNum = OBSystemType.CurrVersion;
                string tmpdir = AppDomain.CurrentDomain.BaseDirectory + @"\UpdateTmp\";
                // Read-only flags on the top-level files are cleared first because
                // Directory.Delete fails on read-only files.
                if (Directory.Exists(tmpdir))
                {
                    DirectoryInfo di = new DirectoryInfo(tmpdir);
                    foreach (FileInfo f in di.GetFiles())
                    {
                        RemoveFileReadOnly(new FileInfo(f.FullName));
                    }
                    Directory.Delete(tmpdir, true);
                }

                notify(10);

                if (!Directory.Exists(tmpdir)) Directory.CreateDirectory(tmpdir);

                notify(15);

                loginfo("正在检测文件...");

                List<string> upfiles = GetToUpdateFiles();

                notify(20);

                string url_ftp = UpgradeDir_Ftp;

                loginfo(String.Format("查找到[{0}]个文件需要更新",upfiles.Count));

                bool bIsTestSys = GlbFuncIntf.IsTestSystem;
                foreach (string fileName in upfiles)
                {
                    // Entries that are not bare file names are skipped, so no listing entry can
                    // write outside the staging folder.
                    if (!IsPlainFileName(fileName)) continue;

                    BLL_FtpService.DownloadFile(
                                     url_ftp.TrimEnd('/') +
                                     "/" + fileName, tmpdir + fileName);


                    RemoveFileReadOnly(new FileInfo(tmpdir + fileName));
                    loginfo(string.Format("下载文件[{0}]成功", fileName));

                }

                notify(30);

                loginfo("准备更新文件...");

                // Re-listed from disk, so the install set is whatever the downloads actually left
                // in the folder.
                FileInfo[] tmpFiles = new DirectoryInfo(tmpdir).GetFiles();

                notify(40);

                int updatedCount = 0;
                #region 替换文件
                //先处理替换
                for (int i = 0; i < tmpFiles.Length; i++)
                {
                    
                    // Each installed file raises progress by one past 40, so the third file
                    // reports 43.
                    string targetname = AppDomain.CurrentDomain.BaseDirectory + tmpFiles[i].Name;
                    if (File.Exists(targetname))
                    {
                        #region 处理备份文件
                        // The previous file is kept as name.tmp. An older .tmp is cleared and
                        // deleted first because MoveTo fails when its destination exists.
                        string bakname = targetname + ".tmp";
                        if (File.Exists(bakname))
                        {
                            RemoveFileReadOnly(bakname);
                            File.Delete(bakname);
                        }

                        FileInfo targetFile = new FileInfo(targetname);
                        RemoveFileReadOnly(targetFile);
                        targetFile.MoveTo(bakname);
                        #endregion
                    }
                    // The target name is free at this point, so CopyTo without overwrite succeeds.
                    // The staged copy is then removed.
                    tmpFiles[i].CopyTo(targetname);
                    tmpFiles[i].Delete();
                    loginfo(string.Format("更新文件[{0}]成功", tmpFiles[i].Name));
                    updatedCount++;
                    if (notify != null)
                    {
                        notify(40 + updatedCount);
                    }
                }

                
                // Version and the Upgraded flag are written only after every staged file is
                // copied. An exception earlier jumps to the catch and leaves the old version
                // recorded.
                if (updatedCount == tmpFiles.Length)
                {
                    WriteLocalCfgVersion(verNum);
                    GlbFuncIntf.WriteLocalCfgByString("Upgraded", "1");
                }
                #endregion
                loginfo("更新工具类文件...");
                // Tools are fetched after the version is recorded. CopyToolFilesByFtp swallows its
                // own errors, so a Tools problem does not fail the update.
                CopyToolFilesByFtp(UpgradeDir_Ftp.TrimEnd("/") + "/Tools", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tools"));


                loginfo(string.Format("同步服务器程序版本[{0}]成功", verNum));
            }
            catch (Exception ex)
            {
                // Logs the message, then rethrows so the caller sees the failure.
                loginfo(ex.Message);
                throw ex;
            }

        }

        public void WriteLocalCfgVersion(string version)
        {
            GlbFuncIntf.WriteLocalCfgByString("SystemVersion", version);
        }

        /// <summary>
        /// Recursively copies a local tree, copying a file only when the target is missing, older,
        /// or cannot be inspected. Example: a 10:05 source over a 10:00 target is copied, while
        /// equal times are skipped. Failed copies are ignored.
        /// </summary>
        private void CopyToolFiles(string srcDir, string tgtDir)
        {
            try
            {
                if (!Directory.Exists(srcDir)) return;
                DirectoryInfo dir = new DirectoryInfo(srcDir);
                if (!Directory.Exists(tgtDir))
                {
                    Directory.CreateDirectory(tgtDir);
                }

                foreach (FileInfo fi in dir.GetFiles())
                {
                    bool ToCopy = false;
                    try
                    {
                        string tgtFile = Path.Combine(tgtDir, fi.Name);
                        if (!File.Exists(tgtFile))
                        {
                            ToCopy = true;
                        }
                        else
                        {
                            FileInfo tgtFileInfo = new FileInfo(tgtFile);
                            if (tgtFileInfo.LastWriteTime >= fi.LastWriteTime) continue;
                            ToCopy = true;
                        }
                    }
                    catch
                    {
                        ToCopy = true;
                    }

                    if (ToCopy)
                    {
                        try
                        {
                            fi.CopyTo(Path.Combine(tgtDir, fi.Name), true);
                        }
                        catch { }
                    }
                }

                foreach (DirectoryInfo di in dir.GetDirectories())
                {
                    CopyToolFiles(di.FullName, Path.Combine(tgtDir, di.Name));
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Downloads every plainly named file at this FTP level without comparing dates, then
        /// recurses into plainly named subdirectories. Any exception silently ends this level and
        /// everything beneath it.
        /// </summary>
        private void CopyToolFilesByFtp(string srcDir, string tgtDir)
        {
            try
            {
                if (!Directory.Exists(tgtDir))
                {
                    Directory.CreateDirectory(tgtDir);
                }

                List<string> files = BLL_FtpService.GetFileList(srcDir);
                foreach (string filename in files)
                {
                    if (!IsPlainFileName(filename)) continue;
                    BLL_FtpService.DownloadFile(srcDir.TrimEnd('/') + "/" + filename, Path.Combine(tgtDir, filename));
                }

                List<string> dirs = BLL_FtpService.GetDirectoryList(srcDir);
                foreach (string dirname in dirs)
                {
                    if (!IsPlainFileName(dirname)) continue;
                    CopyToolFilesByFtp(srcDir.TrimEnd('/') + "/" + dirname, Path.Combine(tgtDir, dirname));
                }

            }
            catch
            {

            }
        }

        public void Dispose()
        {

        }

    }
}
