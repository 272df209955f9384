/*
 * Holds process-wide settings as static members. These are a log writer in the application base
 * directory, upload directory paths that are assigned elsewhere, key names for the upgrade
 * directories, and pass-through properties for the main database server and name read from
 * DAL_GlbVar.
 */
using System;
using OBModel;
using CommonLib;
using OBDAL;

namespace PELTEZO
{
    #region 全局变量实现
    public class BLL_GlbVar
    {
        /// <summary>
        /// 日志
        /// </summary>
        public static LogWrapper GlbLog = new LogWrapper(AppDomain.CurrentDomain.BaseDirectory + "\\NewBookFlat.log");

        /// <summary>
        /// 文件上传服务器目录
        /// </summary>
        public static string Glb_FileDir;
        public static string Glb_FileDirOnSale;
        public static string Glb_FileDir_Ftp;
        public static string Glb_FileDirOnSale_Ftp;
        /// <summary>
        /// 文件上传客户端本地暂存目录
        /// </summary>
        public static string Glb_TempFileDir;

        /// <summary>
        /// Parameter name for a stored procedure's return value. Being internal, it is visible only
        /// inside this assembly.
        /// </summary>
        internal const string Sp_Return_Value = "@RETURN_VALUE";

        /// <summary>
        /// 更新包上传目录Key
        /// </summary>
        public const string UpgradeDir_x86 = "UpgradeDir_x86";
        public const string UpgradeDir_AnyCpu = "UpgradeDir_AnyCpu";
        public const string UpgradeDir_x86_Ftp = "UpgradeDir_x86_Ftp";
        public const string UpgradeDir_AnyCpu_Ftp = "UpgradeDir_AnyCpu_Ftp";

        /// <summary>
        /// 主业务数据服务器名
        /// </summary>
        public static string MainDBServerName
        {
            get { return DAL_GlbVar.MainDBServerName; }
        }
        /// <summary>
        /// 业务临时库名
        /// </summary>
        public static string MainDbName
        {
            get { return DAL_GlbVar.MainDbName; }
        }
        /// <summary>
        /// Plain static flag with no logic here; any code in the process can read or set it.
        /// </summary>
        public static bool IsTerminated { get; set; }

        public static void LogInfo(string message)
        {
            // GlbLog is a public field that can be set to null, and this check keeps LogInfo from
            // throwing in that case.
            if (GlbLog != null)
            {
                GlbLog.LogInfo(message);
            }
        }

    }//End BLL_GlbVar
    #endregion
}
