/*
 * Creates, checks and deletes FTP accounts. It validates names, asks a remote HTTP service to
 * create or remove the account, and writes or deletes the local database row through the inherited
 * data methods. Each request uses the fields set on MD just before it, so callers set those fields
 * first. Create builds the folder name, rejects bad or duplicate input, then encrypts the password
 * and posts a JSON request. The row is inserted only when the response carries Code 1. The INI
 * readers open the configured directory with fixed credentials and read a Serv-U style user file.
 */
using System;
using System.IO;
using System.Data.OleDb;
using System.Collections.Generic;
using CommonLib;
using OBModel;
using OBDAL;
using System.Configuration;
using Newtonsoft.Json;

namespace PELTEZO
{
    /// <summary>
    /// The inherited Scalar, Insert, Delete and GetDataTable calls here each follow assignments to
    /// MD fields, and they return after those fields are set.
    /// </summary>
    public class BLL_CreateFTPAccount : BLL_OB<MD_CreateFTPAccount, DAL_CreateFTPAccount>
    {
        /// <summary>
        /// These static settings are read once, when the class is first used, so configuration
        /// edits take effect only in a new process.
        /// </summary>
        static String FtpFolder = GlbFuncIntf.ReadCfgAsString("FtpFolderPath");
        /// <summary>
        /// This user name and the password below are passed to every DirectoryHelper opened on
        /// ServUPath before the INI file is read.
        /// </summary>
        static String FtpFolderUserName = "Administrator";
        static String FtpFolderUserPass = "<FTP_FOLDER_PASSWORD>";
        //配置文件
        static string ServUPath = GlbFuncIntf.ReadCfgAsString("ServUPath");
        //配置文件路径
        static string ServUFile = GlbFuncIntf.ReadCfgAsString("ServUFile");

        static string ServUFilePath  = GlbFuncIntf.ReadCfgAsString("ServUFilePath");

        /// <summary>
        /// This is the base address for the CreateFolder, WriteIniInfo and DeleteT8Account POST
        /// endpoints; each call appends its own path.
        /// </summary>
        static string FtpUrl = GlbFuncIntf.ReadCfgAsString("FtpUrl");

        private const string DownLoadPara = "|RLP";     //下载时设置权限
        private const string UploadPara = "|RWAMLP";      //上传时设置权限

        //是否存在Ftp账号
        public bool ExistsFtpAccount(string strAccount)
        {
            // Any non-null scalar counts as an existing account. The call also leaves
            // MD.FtpAccount and MD.CmdType overwritten for later calls.
            MD.FtpAccount = strAccount;
            MD.CmdType = 1;
            return this.Scalar() != null;
        }
        /// <summary>
        /// 创建传吧
        /// </summary>
        /// <param name="strErr"></param>
        /// <returns></returns>
        public bool CreateT8Account(out string strErr)
        {
            // The steps run in order (folder, INI entry, database row) and stop at the first
            // failure. Steps that already succeeded are not undone.
            strErr = "";
            if (CreateFolder())
            {
                if (!WriteIniInfo())
                {
                    strErr = "创建ftp账户写入配置文件失败";
                    return false;
                }
                if (WriteT8Data() <= 0)
                {
                    strErr = "写入传吧数据库失败";
                    return false;
                }
            }
            else
            {
                strErr = "创建ftp账户文件夹失败";
                return false;
            }
            return true;
        }

        private bool CreateFolder()
        {
            bool success = false;
            try
            {
                string json = JsonConvert.SerializeObject(this.MD);
                // A non-JSON body or one without Code throws inside the try, so those cases return
                // false just like a Code other than 1.
                dynamic result = JsonConvert.DeserializeObject(HttpHelper.HttpApi(FtpUrl + "/CreateFolder/", json, "post"));

                if (result.Code == 1)
                    success = true;
                else
                    success = false;
            }
            catch
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// 用户是否已经存在
        /// </summary>
        /// <param name="fTPAccount"></param>
        /// <returns></returns>
        private bool IsHadUser(MD_CreateFTPAccount fTPAccount)
        {
            bool exists = false;
            // The helper is disposed when the using block ends, which is after the INI lookup.
            using (var directory = new DirectoryHelper(ServUPath, FtpFolderUserName, FtpFolderUserPass))
            {
                string path = Path.Combine(ServUPath, ServUFile);
                if (File.Exists(path))
                {
                    // The section is named after the account, for example "USER=bob|1". An empty
                    // or missing HomeDir value means the user is treated as absent.
                    string homeDir = IniHelper.ReadIniData(string.Format("USER={0}|1", fTPAccount.FtpAccount), "HomeDir", null, path);
                    exists = !string.IsNullOrEmpty(homeDir);
                }
            }
            return exists;
        }

        /// <summary>
        /// 写入配置文件中
        /// </summary>
        /// <returns></returns>
        private bool WriteIniInfo()
        {
            bool success = false;
            try
            {
                string json = JsonConvert.SerializeObject(this.MD);
                dynamic result = JsonConvert.DeserializeObject(HttpHelper.HttpApi(FtpUrl + "/WriteIniInfo/", json, "post"));

                if (result.Code == 1) { success = true; }
            }
            catch
            {
                success = false;
            }
            return success;
        }

        /// <summary>
        /// 获取时间戳
        /// </summary>
        /// <returns></returns>
        private string GetTimeStamp()
        {
            // This gives whole seconds since the Unix epoch. Convert.ToInt64 rounds the fractional
            // seconds to the nearest even value, so 100.5 becomes 100 and 101.5 becomes 102.
            return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
        }

        /// <summary>
        /// 读取一个Section中所有数据
        /// </summary>
        /// <param name="fTPAccount"></param>
        /// <returns></returns>
        public string ReadSingleSection(MD_CreateFTPAccount fTPAccount)
        {
            string entries = "";
            List<string> list = new List<string>();
            using (var directory = new DirectoryHelper(ServUPath, FtpFolderUserName, FtpFolderUserPass))
            {
                string path = Path.Combine(ServUPath, ServUFile);
                if (File.Exists(path))
                {
                    // A missing file leaves the list empty, and the method returns "".
                    list = IniHelper.ReadSingleSection("Domain1", path);
                }
                foreach (string entry in list)
                {
                    // Each key is followed by a comma, so ["a","b"] gives "a,b,".
                    entries = entries + entry + ",";
                }
            }
            return entries;
        }

        /// <summary>
        /// 获取传吧的Number
        /// </summary>
        /// <returns></returns>
        public string GetNextUserNum()
        {
            string nextNum = "";
            List<string> list = new List<string>();
            using (var directory = new DirectoryHelper(ServUPath, FtpFolderUserName, FtpFolderUserPass))
            {
                string path = Path.Combine(ServUPath, ServUFile);
                if (File.Exists(path))
                {
                    list = IniHelper.ReadSingleSection("Domain1", path);
                }
                string strUser = "User";
                int maxNum = 0;
                foreach (string key in list)
                {
                    // Contains is case-sensitive, so keys such as "user3" are ignored.
                    if (key.Contains(strUser))
                    {
                        int userNum;
                        // Every "User" substring is removed before parsing, and keys that are not
                        // then an integer are skipped. Keys "User1", "User7" and "UserName" give
                        // 1, 7 and a skip.
                        if (!int.TryParse(key.Replace(strUser, ""), out userNum)) { continue; }
                        if (userNum > maxNum)
                        {
                            maxNum = userNum;
                        }
                    }
                }
                // Continuing that example, the maximum of 7 yields "8". A missing file or no
                // numbered keys yields "1".
                nextNum = ((maxNum + 1)).ToString();
            }
            return nextNum;
        }

        /// <summary>
        /// 数据库里写数据
        /// </summary>
        /// <returns></returns>
        public int WriteT8Data()
        {
            // Callers treat any count above zero as success.
            return base.Insert();
        }

        /// <summary>
        /// 删除传吧数据
        /// </summary>
        /// <param name="strErr"></param>
        /// <returns></returns>
        public bool DeleteT8Account(out string strErr)
        {
            strErr = "";
            bool success = false;
            try
            {
                string json = JsonConvert.SerializeObject(this.MD);
                dynamic result = JsonConvert.DeserializeObject(HttpHelper.HttpApi(FtpUrl + "/DeleteT8Account/", json, "post"));

                // The local row is deleted only after the remote delete succeeds. If the local
                // delete fails, the remote account has already been removed and the result is false.
                if (result.Code == 1)
                {
                    success = Delete() > 0;
                }
            }
            catch (Exception exception)
            {
                success = false;
                // The full exception text is returned, including the stack trace, not just the
                // message.
                strErr = exception.ToString();
            }
            return success;
        }

        public bool Create(string ftpAccount, string groupName, string zoneName, out string error)
        {
            error = "";
            // These Trim calls run before the try block, so a null argument throws a
            // NullReferenceException to the caller.
            MD.FtpAccount = ftpAccount.Trim();
            MD.GroupName = groupName.Trim();
            MD.ZoneName = zoneName.Trim();
            // For example, zone "North" and group "Sales" give "North-Sales". The name is built
            // before any validation.
            MD.FtpFolderName = MD.ZoneName + "-" + MD.GroupName;//ftp文件夹的名称
            // Group and zone names are rejected if they contain path or wildcard characters,
            // because both become part of a folder name; the zone, which starts it, not a drive colon.
            if (StringUtil.CheckContainChar(MD.GroupName, new char[] { '/', '\\', '*', '?', '\"', '|' }) || string.IsNullOrEmpty(MD.GroupName))
            {
                error = "组名称命名不规范!";
                return false;
            }
            if (StringUtil.CheckContainChar(MD.ZoneName, new char[] { '/', '\\', '*', '?', '\"', '|', ':' }))
            {
                error = "地区名称命名不规范!";
                return false;
            }
            if (string.IsNullOrEmpty(MD.FtpAccount))
            {
                error = "Ftp账号不能为空!";
                return false;
            }
            if (string.IsNullOrEmpty(MD.ZoneName))
            {
                error = "地区名称不能为空!";
                return false;
            }
            // Duplicate accounts are rejected before the folder check and before any remote call.
            if (ExistsFtpAccount(MD.FtpAccount))
            {
                error = "此Ftp账号已存在!";
                return false;
            }
            // A false result from the check is reported as an existing folder, so only a true
            // result lets creation continue.
            if (!BLL_GlbFunc.CheckFtpFolderExists(1, MD.FtpFolderName))
            {
                error = "此文件夹已存在!";
                return false;
            }

            // GetDataTable is called after CmdType is set to 1. A table with no rows makes Rows[0]
            // throw outside the try block.
            MD.CmdType = 1;
            var dt = GetDataTable();//通过加密字符串获取明文密码
            MD.EncryptPassword = RijndaelCrypt.Encrypt(dt.Rows[0]["Plaintext"].ToString());

            // MD keeps the encrypted password, while the request sent to the service carries the
            // plaintext value from the same row.
            dynamic request = new System.Dynamic.ExpandoObject();
            request.ZoneName = MD.ZoneName;
            request.GroupName = MD.GroupName;
            request.FtpAccount = MD.FtpAccount;
            request.FtpPassword = dt.Rows[0]["Plaintext"].ToString();
            request.FtpFolderName = MD.FtpFolderName;

            try
            {
                // The endpoint comes from the "CreateT8FTPAccountUrl" setting. The dynamic result
                // requires a JSON body with a Code member, or the catch block handles the failure.
                HttpHelper helper = new HttpHelper();
                // The database row is written only after the remote service reports Code 1; if the
                // insert then fails, the remote account exists without a local record, and the
                // return value is false.
                dynamic result = JsonUtil.JsonToDynamic((string)helper.HttpPost(GlbFuncIntf.ReadCfgAsString("CreateT8FTPAccountUrl", "http://files.example:8088/Ftp/CreateT8FTPAccount/"), JsonUtil.DynamicToJson(request)));

                if (result.Code == 1)
                {
                    //写入数据库
                    if (WriteT8Data() > 0) return true;
                    error = "写入传吧数据库失败";
                }
                else
                    error = "Ftp账号创建失败!";
            }
            catch (Exception ex)
            {
                // Only the exception message is kept here, unlike DeleteT8Account, which returns
                // the full exception text.
                error = "异常：" + ex.Message;
            }
            // Every failure path after validation reaches this line, with error already describing
            // the cause.
            return false;
        }
    }
}
