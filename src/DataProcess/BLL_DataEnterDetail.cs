/*
 * Enters a book record and then moves its matching cover image from the waiting FTP folder into a
 * date-numbered processing folder, recording the cover in the database. InitFiles must run before
 * the five-argument DataEnter, because findFile only searches the listing it loads. Every database
 * call reuses the one Task object, setting CmdType and fields step by step, so values left by
 * earlier steps carry into later calls. A failed move is queued in a static list shared by all
 * instances and saved to a file. Each instance's constructor starts a thread that retries the
 * queue until Dispose.
 */
using System;
using System.Collections.Generic;
using OBModel.DataProcess;
using OBModel.MD;
using OBDAL.DataProcess;

namespace PELTEZO.DataProcess
{
    public class BLL_DataEnterDetail : BLL_OB<MD_DataEnterDetail, DAL_DataEnterDetail>
                                             ,IDisposable
    {
        /// <summary>
        /// Shared by DataEnter, ImageEnter and the _task property; fields set by one call stay set
        /// for the next.
        /// </summary>
        private MD_DataEnterDetail Task = new MD_DataEnterDetail();
        private PELTEZO.Common.BookImage.BLL_BookImage bll_img = new Common.BookImage.BLL_BookImage();
        //过程中的文件列表
        private List<string> WaitToEnterImages=new List<string>();
        /// <summary>
        /// Started in the constructor; new threads are foreground by default, so the retry loop
        /// keeps the process running until Dispose sets IsTerminated.
        /// </summary>
        private System.Threading.Thread ThrdRepeatUpLoadImage;
        /// <summary>
        /// Static, so every instance and every retry thread works on the same list; all shown
        /// access to it from AddErrImg and the retry loop is inside lock(RepeatImages).
        /// </summary>
        private static List<RImage> RepeatImages;
        private bool IsTerminated;

        public BLL_DataEnterDetail()
            : base()
        {
            // RepeatImages is read once for all instances (static constructor), before any thread.
            ThrdRepeatUpLoadImage = new System.Threading.Thread(RepeatUploadImage);
            ThrdRepeatUpLoadImage.Start();
        }

        /// <summary>
        /// Saves the whole list after each addition, so a queued move survives a restart and is
        /// reloaded by the static constructor.
        /// </summary>
        private void AddErrImg(RImage img)
        {
            lock (RepeatImages)
            {
                RepeatImages.Add(img);
                PELTEZO.BLL_GlbFunc.Serialize(RepeatImages, m_FileName);
            }
        }

        /// <summary>
        /// Drops the head item, which the retry loop has just moved, and saves the list; its only
        /// caller already holds the lock.
        /// </summary>
        private void RemoveErrImg()
        {            
            RepeatImages.RemoveAt(0);
            PELTEZO.BLL_GlbFunc.Serialize(RepeatImages, m_FileName);
        }

        /// <summary>
        /// Replaces the listing on each call; with no waiting path configured the list stays empty
        /// and findFile finds nothing.
        /// </summary>
        public void InitFiles()
        {
            WaitToEnterImages = new List<string>();
            if (string.IsNullOrEmpty(bll_img.WaitToEnterCoverPath)) return;
            WaitToEnterImages = PELTEZO.Common.BLL_FtpService.GetFileList(bll_img.WaitToEnterCoverPath, 1);            
        }

        /// <summary>
        /// Compares the name without its extension using case-sensitive equality and returns the
        /// first matching entry, or "" when none matches.
        /// </summary>
        private string findFile(string filename)
        {
            if (WaitToEnterImages.Count == 0) return "";
            foreach (string f in WaitToEnterImages)
            {

                if (System.IO.Path.GetFileNameWithoutExtension(f) == filename)
                {
                    return f;
                }
            }
            return "";
        }

        private string DataEnter(int bookid)
        {

            try
            {
                Task.CmdType = CmdType.Insert;
                Task.bookId = bookid;
                Task.userId = BLL_GlbFunc.UserInfo.userID;
                Insert(Task);
                // retV 1, 2 and 9 map to failure messages; any other value counts as success.
                if (Task.retV == 1) return "未找到书目";
                if (Task.retV == 2) return "未对应出版社";
                if (Task.retV == 9) return "入库失败";
                return "入库成功";

            }
            catch (Exception ex)
            {
                // Errors become their message text, so the caller tells success from failure only
                // by comparing with the success string.
                return ex.Message;
            }
        }

        /// <summary>
        /// picret stays "" when data entry fails or no image is found. Example: sysid 12 and serno
        /// 3 look for a listed file named "12_3" with any extension.
        /// </summary>
        public void DataEnter(int bookid, int sysid, int serno, out string dataret, out string picret)
        {
            picret = "";
            dataret = DataEnter(bookid);
            if (dataret == "入库成功")
            {
                string picFileName = sysid.ToString() + "_" + serno.ToString();
                string sourceFile = findFile(picFileName);
                if (String.IsNullOrEmpty(sourceFile))
                    return;

                picret = ImageEnter(Task.bookId, sourceFile, sysid,bookid);
            }
        }

        /// <summary>
        /// 按bookid入库封面文件
        /// sysid原书mflid
        /// bookid原书bookid
        /// </summary>
        /// <param name="bookid"></param>
        /// <param name="filename"></param>
        /// <param name="sysid"></param>
        /// <param name="bookIdSrc"></param>
        /// <returns></returns>
        public string ImageEnter(int bookid, string filename, int sysid, int bookIdSrc)
        {
            try
            {
                // TrimEnd removes every trailing slash before one slash and the file name are
                // added.
                string sourceFile = bll_img.WaitToEnterCoverPath.TrimEnd('/') + "/" + filename;
                bool isExists = false;

                Task.CmdType = OBSystem2014.Core.Entity.CmdType.ReloadImage;                
                Task.bookId = bookid;
                Task.sysId = sysid;
                // A count above zero means the book already has this cover; the waiting file is
                // deleted, ignoring delete errors, and nothing is inserted.
                if (Convert.ToInt32(Scalar(Task)) > 0)
                {
                    //对内封面file来源
                    try { PELTEZO.Common.BLL_FtpService.DeleteFile(sourceFile, 1); }
                    catch { }
                    return "封面已存在";
                }

                //检测是否也需要转存       
                Task.CmdType = OBSystem2014.Core.Entity.CmdType.SelectRep;
                // When another record exists, the image is kept only if SelectRepBySrc returns
                // this sysid and SelectRepByBook returns bookIdSrc; otherwise the waiting file is
                // deleted and "一号多书" is returned.
                if (Convert.ToInt32(Scalar(Task)) > 0)
                {
                    isExists = false;
                    //完全一样的来源
                    Task.CmdType = OBSystem2014.Core.Entity.CmdType.SelectRepBySrc;
                    if (Convert.ToInt32(Scalar(Task)) == sysid)
                    {
                        //完全一样
                        Task.CmdType = OBSystem2014.Core.Entity.CmdType.SelectRepByBook;
                        if (Convert.ToInt32(Scalar(Task)) == bookIdSrc)
                        {
                            isExists = true;
                        } 
                    }


                    if (!isExists)
                    {
                        //对内封面file来源
                        try { PELTEZO.Common.BLL_FtpService.DeleteFile(sourceFile, 1); }
                        catch { }

                        return "一号多书";
                    }
                }

                #region ...入库封面文件至目的断点续传路径
                // The same date number names the FTP subfolder and is stored in Task.sysId,
                // replacing the sysid, which moves to isAudit while bookIdSrc goes to isImport.
                int subDir = CommonLib.GlbFuncIntf.GetDateFmtInt(DateTime.Now);
                if (!PELTEZO.Common.BLL_FtpService.CreateSubDirectory(bll_img.CoverToProcessPath, subDir.ToString(), 1))
                    return "服务器文件夹创建失败！";
                string destDir = bll_img.CoverToProcessPath.TrimEnd('/') + "/" + subDir.ToString() + "/";
                //db
                Task.sysId = subDir;
                Task.filename = bookid.ToString() + System.IO.Path.GetExtension(filename);
                Task.CmdType = OBSystem2014.Core.Entity.CmdType.Insert;
                Task.supId = 1;
                Task.isAudit=sysid;
                Task.isImport = bookIdSrc;
                Insert(Task);
                // The database row is inserted before the file moves, so if the move fails the row
                // stays and the move is queued for retry.
                string destFile = destDir + Task.bookId.ToString() + System.IO.Path.GetExtension(filename);
                //file
                try
                {
                    MoveImageToProcess(sourceFile, destFile);
                }
                catch (Exception pex)
                {
                    // The move is queued and then rethrown, so the outer catch returns the error
                    // message.
                    this.AddErrImg(new RImage{ ImageSrc = sourceFile, ImageTarget = destFile });
                    throw pex;
                }
                #endregion...
                return "导入成功";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 将认同文件从暂存位置提取到处理位置
        /// </summary>
        /// <param name="srcFile"></param>
        /// <param name="tgtFile"></param>
        private void MoveImageToProcess(string srcFile, string tgtFile)
        {
            //下载到本地
            string tempFile = System.IO.Path.Combine(BLL_GlbVar.Glb_TempFileDir, System.IO.Path.GetFileName(srcFile));
            // An old temp file is removed first so that the existence check after download
            // reflects this download only.
            if (System.IO.File.Exists(tempFile)) System.IO.File.Delete(tempFile);
            PELTEZO.Common.BLL_FtpService.DownloadFile(srcFile, tempFile, 1);
            if (System.IO.File.Exists(tempFile))
            {
                //上传到处理目录
                PELTEZO.Common.BLL_FtpService.UploadFile(tempFile, tgtFile, 1);

                //删来源文件
                PELTEZO.Common.BLL_FtpService.DeleteFile(srcFile, 1);
                try { System.IO.File.Delete(tempFile); }
                catch { }
            }
            else throw new Exception("封面文件下载失败：" + srcFile);
        }
        #region  ...属性
        /// <summary>
        /// Exposes the shared Task object itself; replacing it changes the object every later call
        /// uses.
        /// </summary>
        public MD_DataEnterDetail _task
        {
            get { return Task;}            
            set { Task = value;}       
        }
        #endregion...
        #region Mod上传错误记录

        [Serializable]
        private class RImage
        {
            public string ImageSrc { get; set; }
            public string ImageTarget { get; set; }
        }

        /// <summary>
        /// Retry queue file in the application folder, shared by all instances, as is the list it holds.
        /// </summary>
        private static string m_FileName = AppDomain.CurrentDomain.BaseDirectory + "UpLoadErr.ser";

        /// <summary>
        /// Runs once before any instance exists, so the list is loaded before any retry thread can
        /// read it.
        /// </summary>
        static BLL_DataEnterDetail()
        {
            //读序列化文件
            if (System.IO.File.Exists(m_FileName))
                RepeatImages = PELTEZO.BLL_GlbFunc.DeSerialize<List<RImage>>(m_FileName);
            else RepeatImages = new List<RImage>();
        }

        public void MappingInPicDir()
        {
            
        }

        /// <summary>
        /// Works through the queue head first; any failure breaks to the one-second sleep and the
        /// same head is retried at the next pass.
        /// </summary>
        private void RepeatUploadImage()
        {
            while (!IsTerminated)
            {
                for (; RepeatImages.Count > 0; )
                {
                    try
                    {
                        // A failing head item is retried at the next poll and blocks the items
                        // after it. The lock keeps each item to one thread and the list whole.
                        lock (RepeatImages)
                        {
                            MoveImageToProcess(RepeatImages[0].ImageSrc, RepeatImages[0].ImageTarget);
                            RemoveErrImg();
                        }
                    }
                    catch { break; }
                    if (IsTerminated) break;
                }

                System.Threading.Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Only sets the flag; the thread stops after its current move or its current one-second
        /// sleep.
        /// </summary>
        public void Dispose()
        {
            IsTerminated = true;
        }
        #endregion...
    }
}
