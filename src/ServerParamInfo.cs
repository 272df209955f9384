/*
 * Describes a file-server connection and builds local and UNC paths from it, depending on
 * LinkType.
 */
using System;

namespace PELTEZO
{
    #region 服务器参数类
    public class ServerParamInfo
    {
        public ServerParamInfo()
        {
        }
        public int ServerId;
        public string ServerIp;
        /// <summary>
        ///连接到操作系统默认的物理磁盘分区共享目录，如C$ D$
        /// </summary>
        public string InitPath;
        /// <summary>
        /// 子目录
        /// </summary>
        public string SubDir;
        /// <summary>
        ///linktype为1时本地磁盘
        /// </summary>
        public string LocalDriver;
        public string LoginName;
        public string LoginPwd;
        /// <summary>
        /// 映射方式1为本地磁盘映射，0为网络映射
        /// </summary>
        public Int16 LinkType;

        /// <summary>
        /// LinkType 1 gives a local path made of the driver, a backslash, and then SubDir plus a
        /// backslash if SubDir is set, so D: with Files gives D:\Files\. Any other LinkType gives
        /// an admin share, so server srv with InitPath C gives \\srv\C$\.
        /// </summary>
        public string LocalDir { 
            get
            { return LinkType == 1 ? LocalDriver + "\\" + (string.IsNullOrEmpty(SubDir)?"":(SubDir+"\\")) : "\\\\" + ServerIp + "\\" + InitPath + "$\\"; }
        }

        /// <summary>
        /// Unlike LocalDir, this path has no $ suffix and no trailing backslash.
        /// </summary>
        public string RemoteDir
        {
            get
            {
                return "\\\\" + ServerIp + "\\" + InitPath;
            }
        }
        /// <summary>
        /// The text lists the connection fields but not LoginPwd.
        /// </summary>
        public override string ToString()
        {
            return "[" + ServerIp + "][" + InitPath + "][" + SubDir + "][" + LocalDriver + "][" + LoginName + "]";
        }
    }
    #endregion
}
