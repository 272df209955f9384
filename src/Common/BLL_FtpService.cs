using System;
using System.Collections.Generic;
using System.Linq;
using CommonLib;
using System.IO;
using System.Text.RegularExpressions;

namespace PELTEZO.Common
{
    public class BLL_FtpService
    {
        public static bool UploadFile(string localFileFullName, string targetFileFullName, int ftpType = 1)
        {
            bool rslt = false;
            try
            {
                string serverName = "";
                string directory = "";
                string filename = "";
                analyseFtpUrl_File(targetFileFullName, out serverName, out directory, out filename);
                if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(filename))
                {
                    return rslt;
                }
                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    ftp.Upload(localFileFullName, filename);
                    rslt = true;
                }
            }
            catch (Exception ex)
            {
                // Rethrown, so FTP failures reach the caller as exceptions instead of becoming a
                // false result.
                throw ex;
            }
            return rslt;
        }

        /// <summary>
        /// Copies a remote file to a local path. The local directory and file name are split out of
        /// targetFileFullName with Path, so the helper writes the file under exactly the given
        /// name.
        /// </summary>
        public static bool DownloadFile(string serverFileFullName, string targetFileFullName, int ftpType = 2)
        {
            bool rslt = false;
            try
            {
                string serverName = "";
                string directory = "";
                string filename = "";
                analyseFtpUrl_File(serverFileFullName, out serverName, out directory, out filename);

                if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(filename))
                {
                    return rslt;
                }

                // Any existing local file is removed before the transfer starts, so after a failed
                // download no earlier copy remains at that path.
                if (File.Exists(targetFileFullName))
                {
                    File.Delete(targetFileFullName);
                }

                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    ftp.Download(Path.GetDirectoryName(targetFileFullName), filename, Path.GetFileName(targetFileFullName));
                    rslt = true;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return rslt;
        }

        /// <summary>
        /// Removes one remote file, and ftpType has no default here. Any exception from the helper
        /// is swallowed and reported as false.
        /// </summary>
        public static bool DeleteFile(string serverFileFullName, int ftpType)
        {
            bool rslt = false;
            try
            {
                string serverName = "";
                string directory = "";
                string filename = "";
                analyseFtpUrl_File(serverFileFullName, out serverName, out directory, out filename);

                if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(filename))
                {
                    return rslt;
                }

                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    ftp.DeleteFile(filename);
                    rslt = true;
                }
            }
            catch
            {
            }
            return rslt;
        }

        /// <summary>
        /// Creates newDirectory directly under targetDirectory. Returns true if the directory
        /// already exists or if the helper reports success. The existence test goes through
        /// DirectoryExists, which lists the parent with the same ftpType.
        /// </summary>
        public static bool CreateSubDirectory(string targetDirectory, string newDirectory, int ftpType = 1)
        {
            bool rslt = false;
            try
            {
                if (!targetDirectory.EndsWith("/"))
                {
                    targetDirectory = targetDirectory + "/";
                }
                string serverName = "";
                string directory = "";
                analyseFtpUrl_Dir(targetDirectory, out serverName, out directory);
                if (string.IsNullOrEmpty(serverName))
                {
                    return rslt;
                }
                if (DirectoryExists(targetDirectory, newDirectory, ftpType))
                {
                    return true;
                }
                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    rslt = ftp.CreateDirectory(newDirectory);
                }
            }
            catch
            {
            }
            return rslt;
        }

        /// <summary>
        /// Returns whether the helper sees filename in the URL's parent directory. A bad URL or any
        /// exception also gives false, so false does not tell absence apart from failure.
        /// </summary>
        public static bool FileExists(string serverFileFullName, int ftpType)
        {
            bool rslt = false;
            try
            {
                string serverName = "";
                string directory = "";
                string filename = "";
                analyseFtpUrl_File(serverFileFullName, out serverName, out directory, out filename);

                if (string.IsNullOrEmpty(serverName) || string.IsNullOrEmpty(filename))
                {
                    return rslt;
                }
                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    rslt = ftp.IsFileExist(filename);
                }
            }
            catch
            {
            }
            return rslt;            
        }

        /// <summary>
        /// Compares subDirectory exactly and case-sensitively against the entries of the directory
        /// listing. A listing failure yields an empty list and therefore false.
        /// </summary>
        public static bool DirectoryExists(string targetDirectory, string subDirectory, int ftpType)
        {
            return GetDirectoryList(targetDirectory, ftpType).Contains(subDirectory);
        }

        /// <summary>
        /// Both list helpers differ only in the lstType they pass to GetList. Their default ftpType
        /// is 2, unlike the 1 used by uploads.
        /// </summary>
        public static List<string> GetFileList(string targetDirectory, int ftpType = 2)
        {
            return GetList(targetDirectory, ftpType, 2);
        }

        public static List<string> GetDirectoryList(string targetDirectory, int ftpType = 2)
        {
            return GetList(targetDirectory, ftpType, 1);
        }

        /// <summary>
        /// 目录类型,1:目录列表,2:文件列表
        /// </summary>
        /// <param name="targetDirectory"></param>
        /// <param name="ftpType"></param>
        /// <param name="lstType"></param>
        /// <returns></returns>
        private static List<string> GetList(string targetDirectory, int ftpType, int lstType)
        {
            // Any lstType other than 1 falls through to the file listing. A URL with no server, or
            // any exception, leaves this list empty.
            List<string> rslt = new List<string>();
            try
            {
                if (!targetDirectory.EndsWith("/"))
                {
                    targetDirectory = targetDirectory + "/";
                }
                string serverName = "";
                string directory = "";
                analyseFtpUrl_Dir(targetDirectory, out serverName, out directory);
                if (string.IsNullOrEmpty(serverName))
                {
                    return rslt;
                }
                using (FtpHelper ftp = new FtpHelper("ftp://" + serverName + "/" + directory, getFtpUser(ftpType), getFtpPassword(ftpType)))
                {
                    if (lstType == 1)
                    {
                        rslt = ftp.GetDirectoryList();
                    }
                    else
                    {
                        rslt = ftp.GetFileList();
                    }
                }
            }
            catch
            {
            }
            return rslt;
        }

        ///ftp://127.0.0.1/subDir/a.txt
        private static void analyseFtpUrl_File(string ftpUrl,
            out string serverName, out string directory, out string filename)
        {
            serverName = "";
            directory = "";
            filename = "";
            Regex reg = new Regex(@"ftp://(.*?)/", RegexOptions.Singleline);
            Match mt = reg.Match(ftpUrl);
            // A URL with no slash after the host fails to match and leaves all three outputs
            // empty, which the callers treat as failure.
            if (!mt.Success)
            {
                return;
            }
            serverName = mt.Groups[1].Value;
            filename = Path.GetFileName(ftpUrl);
            directory = ftpUrl.Replace(mt.Groups[0].Value, "");
            // A URL ending in a slash has no file name, so only the slashes are trimmed. The
            // file-based callers then stop because filename is empty.
            if (!string.IsNullOrEmpty(filename))
            {
                directory = directory.Substring(0, directory.Length - filename.Length);
            }
            directory = directory.TrimEnd(new char[] { '/' });
        }

        //ftp://127.0.0.1/subDir
        private static void analyseFtpUrl_Dir(string ftpUrl, out string serverName, out string directory)
        {
            serverName = "";
            directory = "";
            Regex reg = new Regex(@"ftp://(.*?)/", RegexOptions.Singleline);
            Match mt = reg.Match(ftpUrl);
            if (!mt.Success)
            {
                return;
            }
            serverName = mt.Groups[1].Value;
            directory = ftpUrl.Replace(mt.Groups[0].Value, "");
            directory = directory.TrimEnd(new char[] { '/' });
        }

        /// <summary>
        /// ftpType 1 selects the first account. Every other value selects the second, including the
        /// 2 that downloads and listings use by default.
        /// </summary>
        private static string getFtpUser(int ftpType)
        {
            switch (ftpType)
            {
                case 1: return "admine";//读写权限
                default: return "adminf";//只读权限
            }
        }

        /// <summary>
        /// The same password is returned for every ftpType, because the parameter is not read.
        /// </summary>
        private static string getFtpPassword(int ftpTpe)
        {
            return "<FTP_PASSWORD>";
        }
    }
}
