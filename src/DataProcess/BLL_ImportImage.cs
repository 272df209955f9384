/*
 * Handles cover images for a single book. PicReLoad lets the user pick an image, uploads it as
 * bookid plus extension into the folder named by task.subDir after the Scalar call, and records
 * the upload with UpDate. PicDelete and PicExp pass the book to BLL_BookImage, and PicExp first
 * makes its file name safe.
 */
using System;
using System.IO;

using CommonLib;
using OBModel.DataProcess;
using PELTEZO.Common;

namespace PELTEZO.DataProcess
{
    public class BLL_ImportImage : BLL_OB<MD_ImportImage, OBDAL.DataProcess.DAL_ImportImage>
    {
        private MD_ImportImage Task = new MD_ImportImage();
        private PELTEZO.Common.BookImage.BLL_BookImage bll_img = new Common.BookImage.BLL_BookImage();
        
        /// <summary>
        /// 断点续传文件路径
        /// </summary>
        private string BaseDir;

        #region 属性
        public MD_ImportImage _task
        {
            get { return Task; }
            set { Task = value; }
        }

        /// <summary>
        /// 目录地址
        /// </summary>
        public string baseDir
        {
            set
            {
                // null or empty gives ""; any other value ends with a backslash, e.g. "C:\covers"
                // becomes "C:\covers\".
                BaseDir = string.IsNullOrEmpty(value) ? ""
                            : value.Substring(value.Length - 1, 1) != "\\" ? value + "\\"
                            : value;
            }
            get { return BaseDir; }
        }
        #endregion 属性

        #region 操作类

        /// <summary>
        /// 图片重传 返回重传图片地址，文件名。foldername\filename  bookid.jpg 101101234.jpg
        /// </summary>
        /// <returns></returns>
        public bool PicReLoad(int bookid, out string picdir, out string fn)
        {
            picdir = "";
            fn = "";
            MD_ImportImage task = new MD_ImportImage();
            task.impType = 0;
            string imgFile = GlbWindowIntf.SelectPicFile();

            // Choosing no file returns false before any database or FTP call.
            if (string.IsNullOrEmpty(imgFile))
                return false;
            task.CmdType = OBSystem2014.Core.Entity.CmdType.Select;
            task.bookId = bookid;
            task.sysId = 0;
            task.serNo = 0;
            task.iSBN = "";
            task.price = 0;
            task.impType = 0;
            Scalar(task);           
                 
            string destDir = bll_img.CoverToProcessPath.TrimEnd('/') + "/" + task.subDir.ToString() + "/";

            // The result of creating the folder is not checked; the upload result decides success.
            PELTEZO.Common.BLL_FtpService.CreateSubDirectory(bll_img.CoverToProcessPath, task.subDir.ToString(), 1);
            task.fileExt = Path.GetExtension(imgFile);
            if (!PELTEZO.Common.BLL_FtpService.UploadFile(imgFile, destDir + bookid.ToString() + task.fileExt, 1))
                return false;

            // serverId 1 and CoverFlag 2 are written only after the upload succeeds.
            task.serverId = 1; task.CoverFlag = 2;
            task.CmdType = OBSystem2014.Core.Entity.CmdType.Select;
            UpDate(task);
            picdir = task.subDir.ToString();
            fn = bookid.ToString() + task.fileExt;
            return true;
        }

        /// <summary>
        /// 图片删除
        /// </summary>
        /// <param name="bookid"></param>
        public void PicDelete(int bookid)
        {
            bll_img.DeleteCover(bookid);
        }

        /// <summary>
        /// 实例化函数
        /// </summary>
        public BLL_ImportImage() : base() { }

        /// <summary>
        /// 图片导出
        /// </summary>
        /// <param name="bookid"></param>
        /// <param name="isbntitleprice"></param>
        /// <param name="dir"></param>
        public void PicExp(int bookid,string isbntitleprice,string dir)
        {
            // Characters not allowed in Windows file names become "_"; the cover is saved as .jpg,
            // and any error is swallowed, leaving no file and no message.
            isbntitleprice = StringUtil.ReplaceString(isbntitleprice, new[] { ":", "?", "*", "\"", "<", ">", @"\", "/", "|" }, "_");
            try
            {
                string picPathPlus = Path.Combine(dir, isbntitleprice + ".jpg");
                bll_img.ExportBookCover(bookid, picPathPlus);
                
            }
            catch { }
        }

        #endregion 操作类        
    }
}
