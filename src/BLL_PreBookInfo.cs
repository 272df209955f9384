/*
 * Uploads pre-order cover images over FTP and records how many files were handled. ProcessPics
 * sends each file to the waiting-cover path taken from BLL_BookImage and reports each row index
 * with its upload result through the callback. It then calls SavePicNum, which writes the count
 * through an update on the private model. The local-folder property adds a trailing backslash when
 * read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OBDAL;
using OBModel;
using PELTEZO.Common.BookImage;
using PELTEZO.Common;

namespace PELTEZO
{
    /// <summary>
    /// 新书预定信息逻辑接口层
    /// </summary>
    public class BLL_PreBookInfo:BLL_OB<MD_PreBookInfo,DAL_PreBookInfo>
    {
        public MD_PreBookInfo _task
        {
            get { return Task; }
            set { Task = value; }
        }
        private MD_PreBookInfo Task = new MD_PreBookInfo();

		public BLL_PreBookInfo()
        {
            // LocalFileFolder has not been assigned yet at this point, so Directory.Exists
            // receives null, returns false, and the field becomes an empty string.
            if(!System.IO.Directory.Exists(LocalFileFolder))
            {
                LocalFileFolder="";//防止用户把exe拷贝到无关目录执行时的意外
            }
        }
        private string LocalFileFolder;
        public string localFileFolder
        {
            get
            {
                // An empty value is returned as is. Otherwise a missing trailing backslash is
                // added and stored, so C:\pics becomes C:\pics\.
                if (String.IsNullOrEmpty(LocalFileFolder))
                {
                    return LocalFileFolder;
                }
                if (LocalFileFolder.Substring(LocalFileFolder.Length - 1, 1) != "\\")
                {
                    LocalFileFolder += "\\";
                }
                return LocalFileFolder;
            }
            set { LocalFileFolder = value; }
        }
        /// <summary>
        /// 保存PicNum
        /// </summary>
        /// <param name="picnum"></param>
        public void SavePicNum(int picnum)
        {
            Task.picNumOri=picnum;
            Task.CmdType = MD_PreBookInfo.Up_BookSupIndex_PicNum;
            this.UpDate(Task);
        }

        public delegate void delCallBack(int rowindex, bool isupgradesucc);//带输出参数的委托
        public void ProcessPics(Dictionary<int, string> files, delCallBack func)
        {
            // Uploads run only when the dictionary has entries and a callback is given. SavePicNum
            // runs in every case, so an empty dictionary records 0.
            if (files.Count > 0 && func != null)
            {
                BLL_BookImage image = new BLL_BookImage();
                foreach (KeyValuePair<int, string> item in files)
                {
                    // The remote name keeps the local file name and is placed under the
                    // waiting-cover path, with any trailing slash trimmed from that path.
                    func(item.Key, BLL_FtpService.UploadFile(item.Value, image.WaitToEnterCoverPath.TrimEnd('/') + "/" + System.IO.Path.GetFileName(item.Value), 1));
                }
            }
            SavePicNum(files.Count);
        }
    }
}
