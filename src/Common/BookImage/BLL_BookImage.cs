using System;
using System.Collections.Generic;
using System.Linq;
using OBModel;
using OBDAL;
using CommonLib;
using System.Data;
using System.IO;

namespace PELTEZO.Common.BookImage
{
    public class BLL_BookImage : BLL_OB<OBModel.Common.MD_BookImage, OBDAL.Common.DAL_BookImage>
    {
        /// <summary>
        /// CmdType 15 returns seven result sets, each holding one path in its first cell. Their
        /// order decides which property gets which path. Fewer tables, or an empty one, makes the
        /// constructor throw.
        /// </summary>
        public BLL_BookImage()
        {
            MD.CmdType = 15;
            DataSet ds = GetDataSet(MD);
            CoverToProcessPath = ds.Tables[0].Rows[0][0].ToString();
            CoverToShowPath = ds.Tables[1].Rows[0][0].ToString();
            ImageToProcessPath = ds.Tables[2].Rows[0][0].ToString();
            ImageToShowPath = ds.Tables[3].Rows[0][0].ToString();
            CopyrightToProcessPath = ds.Tables[4].Rows[0][0].ToString();
            CopyrightToShowPath = ds.Tables[5].Rows[0][0].ToString();
            WaitToEnterCoverPath = ds.Tables[6].Rows[0][0].ToString();
            ds.Dispose();
        }

        /// <summary>
        /// GetImageUrl joins the display prefixes directly onto the folder. The to-process paths
        /// are FTP URLs that uploads and deletes hand to BLL_FtpService.
        /// </summary>
        public string CoverToShowPath { get; private set; }
        public string ImageToShowPath { get; private set; }
        public string CopyrightToShowPath { get; private set; }
        public string CoverToProcessPath { get; private set; }
        public string ImageToProcessPath { get; private set; }
        public string CopyrightToProcessPath { get; private set; }
        public string WaitToEnterCoverPath { get; private set; }
        /// <summary>
        /// Rejects a second cover: CmdType 2 reads the existing cover rows for BookID, and any row
        /// stops the upload. Otherwise the file goes to CoverToProcessPath/yyyyMMdd/BookID.jpg, so
        /// BookID 42 ends in /42.jpg whatever the source extension. Only after the upload does
        /// CmdType 6 insert the record with CoverFlag.
        /// </summary>
        public bool UploadCover(int BookID, string FileName, int CoverFlag, out string ErrMsg)
        {
            ErrMsg = "";
            MD.BookID = BookID;
            MD.CmdType = 2;
            if (GetDataTable(MD).Rows.Count > 0)
            {
                ErrMsg = "封面已存在，不可以再添加！";
                return false;
            }
            // CheckFileValid runs outside the try blocks, so an exception from reading the file
            // size reaches the caller.
            if (!CheckFileValid(FileName, out ErrMsg))
            {
                return false;
            }
            // The day folder is computed once and stored on MD, so the FTP path and the inserted
            // record name the same folder.
            MD.Folder = DateTime.Now.ToString("yyyyMMdd");
            try
            {
                string tmpDir = this.CoverToProcessPath.TrimEnd(new char[] { '/' }) + "/" + MD.Folder;
                // CreateSubDirectory returns early when the folder already exists, so repeated
                // uploads on one day reuse that folder.
                BLL_FtpService.CreateSubDirectory(this.CoverToProcessPath, MD.Folder, 1);

                string targetFileFullName = tmpDir + "/" + BookID + ".jpg";

                // UploadFile rethrows FTP exceptions, and the catch below turns them into ErrMsg.
                BLL_FtpService.UploadFile(FileName, targetFileFullName, 1);
            }
            catch (Exception ex)
            {
                ErrMsg = "文件上传时异常：" + ex.Message;
                return false;
            }

            try
            {
                MD.ImageFlag = CoverFlag;
                MD.CmdType = 6;
                Insert(MD);
            }
            catch (Exception ex)
            {
                ErrMsg = "图片信息入库异常：" + ex.Message;
                return false;
            }
            return true;
        }

        public bool UploadCopyrightImage(int BookID, string FileName, int ImageFlag, out string ErrMsg)
        {
            ErrMsg = "";
            MD.BookID = BookID;
            MD.CmdType = 4;
            if (GetDataTable(MD).Rows.Count > 0)
            {
                ErrMsg = "版权页图已存在，不可以再添加！";
                return false;
            }
            if (!CheckFileValid(FileName, out ErrMsg))
            {
                return false;
            }
            MD.Folder = DateTime.Now.ToString("yyyyMMdd");
            try
            {
                string tmpDir = this.CopyrightToProcessPath.TrimEnd(new char[] { '/' }) + "/" + MD.Folder;
                BLL_FtpService.CreateSubDirectory(this.CopyrightToProcessPath, MD.Folder, 1);

                string targetFileFullName = tmpDir + "/" + BookID + ".jpg";

                BLL_FtpService.UploadFile(FileName, targetFileFullName, 1);
            }
            catch (Exception ex)
            {
                ErrMsg = "文件上传时异常：" + ex.Message;
                return false;
            }

            try
            {
                MD.ImageFlag = ImageFlag;
                MD.CmdType = 9;
                Insert(MD);
            }
            catch (Exception ex)
            {
                ErrMsg = "图片信息入库异常：" + ex.Message;
                return false;
            }
            return true;
        }

        /// <summary>
        /// A book can have several of these images, so there is no existence check. The record is
        /// inserted first because the file is named after the ImageID that Insert returns.
        /// </summary>
        public bool UploadBookImage(int BookID, string FileName,int ImageFlag, BookImageType ImageType, out string ErrMsg)
        {
            ErrMsg = "";
            MD.BookID = BookID;
            if (!CheckFileValid(FileName, out ErrMsg))
            {
                return false;
            }
            // MultImage is stored as 1, and every other BookImageType as 2.
            MD.ImageType =  ImageType==BookImageType.MultImage?1:2;

            MD.Folder = DateTime.Now.ToString("yyyyMMdd");
            // Reset so that a failed insert leaves 0 on MD rather than the ImageID of an earlier
            // call.
            MD.ImageID = 0;
            try
            {                
                MD.ImageFlag = ImageFlag;
                MD.CmdType = 7;
                MD.ImageID = Insert(MD);
            }
            catch (Exception ex)
            {
                ErrMsg = "图片信息入库异常：" + ex.Message;
                return false;
            }
            try
            {
                string tmpDir = this.ImageToProcessPath.TrimEnd(new char[] { '/' }) + "/" + MD.Folder;
                BLL_FtpService.CreateSubDirectory(this.ImageToProcessPath, MD.Folder, 1);

                string targetFileFullName = tmpDir + "/" + MD.ImageID + ".jpg";

                BLL_FtpService.UploadFile(FileName, targetFileFullName, 1);
            }
            catch (Exception ex)
            {
                ErrMsg = "文件上传时异常：" + ex.Message;
                // A failed upload rolls back the record it just inserted, using CmdType 14 keyed
                // by the ImageID still on MD. This is the same command DeleteBookImageByImageID
                // uses.
                MD.CmdType = 14;
                Delete(MD);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts a file only when its lower-cased extension ends in jpg, jpeg, bmp, png or gif
        /// and its size is over 1024 bytes. A file of exactly 1024 bytes is rejected, and both
        /// failures give the same message.
        /// </summary>
        private bool CheckFileValid(string FileName,out string ErrMsg)
        {
            ErrMsg = "";
            string ext = Path.GetExtension(FileName).ToLower();
            if (!ext.EndsWith("jpg") && !ext.EndsWith("jpeg") && !ext.EndsWith("bmp")
                && !ext.EndsWith("png") && !ext.EndsWith("gif"))
            {
                ErrMsg = "图片文件格式异常！";
                return false;
            }
            FileInfo fi = new FileInfo(FileName);
            if (fi.Length <= 1024)
            {
                ErrMsg = "图片文件格式异常！";
                return false;
            }
            return true;
        }

        /// <summary>
        /// 删除封面
        /// </summary>
        /// <param name="BookID"></param>
        /// <returns></returns>
        public bool DeleteCover(int BookID)
        {
            // Looks up the cover with CmdType 2, taking the FTP folder from the InputDate column
            // and the file stem from FileName. The record is deleted with CmdType 10 before the
            // file-removal command is sent. True is returned even when the book has no cover.
            MD.BookID = BookID;
            MD.CmdType = 2;
            DataTable dt = GetDataTable(MD);
            if (dt.Rows.Count > 0)
            {
                string srcDir = this.CoverToProcessPath.TrimEnd(new char[] { '/' }) + "/" + dt.Rows[0]["InputDate"].ToString();
                string fileToDel = Path.GetFileNameWithoutExtension(dt.Rows[0]["FileName"].ToString());
                
                //删除DB记录
                MD.CmdType = 10;
                Delete(MD);

                //删除ftp上的图片文件
                BLL_GlbFunc.SendDeleteImageFileCommand(srcDir, fileToDel);                
            }
            return true;
        }

        /// <summary>
        /// Finds one image by ImageID with CmdType 3 and takes its Folder. The ImageID itself
        /// serves as the file stem, since UploadBookImage names files ImageID.jpg. The record is
        /// deleted with CmdType 14 and then the file-removal command is sent. Returns true whether
        /// or not a row was found.
        /// </summary>
        public bool DeleteBookImageByImageID(int ImageID)
        {
            MD.ImageID = ImageID;
            MD.CmdType = 3;
            DataTable dt = GetDataTable(MD);
            if (dt.Rows.Count > 0)
            {
                string srcDir = this.ImageToProcessPath.TrimEnd(new char[] { '/' }) + "/" + dt.Rows[0]["Folder"].ToString();
                string fileToDel = dt.Rows[0]["ImageID"].ToString();
                //删除DB记录
                MD.CmdType = 14;
                Delete(MD);

                //删除ftp上的图片文件
                BLL_GlbFunc.SendDeleteImageFileCommand(srcDir, fileToDel);                
            }
            return true;
        }

        /// <summary>
        /// 删除多主图
        /// </summary>
        /// <param name="BookID"></param>
        /// <returns></returns>
        public bool DeleteBookMultImageByBookID(int BookID)
        {
            //获取多主图记录
            MD.BookID = BookID;
            // The rows are read before the loop, so DeleteBookImageByImageID can overwrite
            // MD.ImageID and MD.CmdType for each row without changing what is iterated. MD.BookID
            // stays as set here.
            MD.CmdType = 1;
            DataTable dt = GetDataTable(MD);
            foreach (DataRow dr in dt.Rows)
            {
                DeleteBookImageByImageID(Convert.ToInt32(dr["ImageID"]));
            }
            return true;
        }

        /// <summary>
        /// 删除内页插图
        /// </summary>
        /// <param name="BookID"></param>
        /// <returns></returns>
        public bool DeleteIllustrationByBookID(int BookID)
        {
            MD.BookID = BookID;
            //获取内页插图
            MD.CmdType = 5;
            DataTable dt = GetDataTable(MD);
            foreach (DataRow dr in dt.Rows)
            {
                DeleteBookImageByImageID(Convert.ToInt32(dr["ImageID"]));
            }
            return true;
        }

        public bool DeleteCopyrightImage(int BookID)
        {
            MD.BookID = BookID;
            MD.CmdType = 4;
            DataTable dt = GetDataTable(MD);
            if (dt.Rows.Count > 0)
            {
                string srcDir = this.CopyrightToProcessPath.TrimEnd(new char[] { '/' }) + "/" + dt.Rows[0]["Folder"].ToString();
                string fileToDel = Path.GetFileNameWithoutExtension(dt.Rows[0]["ImageName"].ToString());
                
                //删除DB记录
                MD.CmdType = 13;
                Delete(MD);

                //删除ftp上的图片文件
                BLL_GlbFunc.SendDeleteImageFileCommand(srcDir, fileToDel);
            }
            return true;
        }

        /// <summary>
        /// 根据图片类型、文件夹、文件生成显示用的URL
        /// </summary>
        /// <param name="imgType"></param>
        /// <param name="folder"></param>
        /// <param name="file"></param>
        /// <returns></returns>
        public string GetImageUrl(BookImageType imgType, string folder, string file)
        {
            // The show path is concatenated ahead of the format string, so it must end in a
            // separator. Prefix P/ with folder F and file 42.jpg gives P/F/42.jpg. MultImage and
            // Illustration share ImageToShowPath, and an unlisted type yields an empty string.
            if (imgType == BookImageType.Cover)
            {
                return string.Format(CoverToShowPath + "{0}/{1}", folder, file);
            }
            else if (imgType == BookImageType.MultImage)
            {
                return string.Format(ImageToShowPath + "{0}/{1}", folder, file);
            }
            else if (imgType == BookImageType.Illustration)
            {
                return string.Format(ImageToShowPath + "{0}/{1}", folder, file);
            }
            else if (imgType == BookImageType.Copyright)
            {
                return string.Format(CopyrightToShowPath + "{0}/{1}",folder,file);
            }
            return "";
        }

        /// <summary>
        /// 获取显示用的封面URL
        /// </summary>
        /// <param name="BookID"></param>
        /// <returns></returns>
        public string GetBookCoverUrl(int BookID)
        {
            // Empty string when the book has no cover, otherwise the key of the first cover entry.
            Dictionary<string, BookImageInfo> urls = QryBookImages(BookID, true, false, false,false);
            return urls.Keys.Count == 0 ? "" : urls.Keys.First();
        }

        public int GetBookCoverFlag(int BookID)
        {
            Dictionary<string, BookImageInfo> urls = QryBookImages(BookID, true, false, false,false);
            // 0 when the book has no cover, otherwise the CoverFlag of the first cover entry.
            return urls.Keys.Count == 0 ? 0 : urls.Values.First().ImageFlag;            
        }

        /// <summary>
        /// 查看图书图片信息
        /// </summary>
        /// <param name="BookID"></param>
        /// <param name="QryCover"></param>
        /// <param name="QryMultImage"></param>
        /// <param name="QryIllustration"></param>
        /// <returns></returns>
        public Dictionary<string, BookImageInfo> QryBookImages(int BookID, 
            bool QryCover, bool QryMultImage, bool QryIllustration,bool QryCopyright)
        {
            // The keys are display URLs, so a URL produced twice makes Dictionary.Add throw. Each
            // enabled category runs its own query with its own CmdType, reusing MD.BookID.
            Dictionary<string, BookImageInfo> rslt = new Dictionary<string, BookImageInfo>();
            MD.BookID = BookID;
            //查看封面
            if (QryCover)
            {
                MD.CmdType = 2;
                foreach (DataRow dr in GetDataTable(MD).Rows)
                {
                    // Cover URLs take the day folder from InputDate and put a .jpg extension on
                    // the stem of the stored file name. Cover entries use BookID as their ImageID.
                    string url = GetImageUrl(BookImageType.Cover,dr["InputDate"].ToString(), Path.GetFileNameWithoutExtension(dr["FileName"].ToString())+".jpg");
                    BookImageInfo bii = new BookImageInfo()
                    {
                        ImageType = BookImageType.Cover,
                        ImageID = BookID,
                        ImageFlag =Convert.ToInt32(dr["CoverFlag"])
                    };
                    // Only CoverFlag 1 and 2 get a text label. Any other value leaves ImageText
                    // unset.
                    if (bii.ImageFlag == 1)
                        bii.ImageText = "不清晰";
                    else if (bii.ImageFlag == 2)
                        bii.ImageText = "清晰";

                    rslt.Add(url, bii);
                }
            }
            //查看多主图
            if (QryMultImage)
            {
                MD.CmdType = 1;
                foreach (DataRow dr in GetDataTable(MD).Rows)
                {
                    // Multi-images and illustrations are addressed as Folder/ImageID.jpg, the same
                    // names UploadBookImage writes.
                    string url = GetImageUrl(BookImageType.MultImage,dr["Folder"].ToString(), dr["ImageID"].ToString() + ".jpg");
                    BookImageInfo bii = new BookImageInfo()
                    {
                        ImageType = BookImageType.MultImage,
                        ImageID = Convert.ToInt32(dr["ImageID"]),
                        ImageFlag = Convert.ToInt32(dr["ImageFlag"])
                    };

                    rslt.Add(url, bii);
                }
            }
            //查看内页插图
            if (QryIllustration)
            {
                MD.CmdType = 5;
                foreach (DataRow dr in GetDataTable(MD).Rows)
                {
                    string url = GetImageUrl(BookImageType.Illustration,dr["Folder"].ToString(), dr["ImageID"].ToString() + ".jpg");
                    BookImageInfo bii = new BookImageInfo()
                    {
                        ImageType = BookImageType.Illustration,
                        ImageID = Convert.ToInt32(dr["ImageID"]),
                        ImageFlag = Convert.ToInt32(dr["ImageFlag"])
                    };

                    rslt.Add(url, bii);
                }
            }

            if (QryCopyright)
            {
                MD.CmdType = 4;
                foreach (DataRow dr in GetDataTable(MD).Rows)
                {
                    string url = GetImageUrl(BookImageType.Copyright, dr["Folder"].ToString(),
                        dr["ImageName"].ToString());
                    BookImageInfo bii = new BookImageInfo()
                    {
                        ImageType = BookImageType.Copyright,
                        ImageID = BookID,
                        ImageFlag = Convert.ToInt32(dr["ImageFlag"])
                    };

                    rslt.Add(url, bii);
                }
            }
            return rslt;
        }

        /// <summary>
        /// 导出图片到指定文件夹
        /// </summary>
        /// <param name="BookID"></param>
        /// <param name="tgtDir"></param>
        /// <param name="isCover"></param>
        /// <param name="isMultImage"></param>
        /// <param name="isIllustration"></param>
        public void ExportBookImage(int BookID, string tgtDir, 
            bool isCover, bool isMultImage, bool isIllustration,bool isCopyright)
        {
            Dictionary<string, BookImageInfo> urls = QryBookImages(BookID, isCover, isMultImage, isIllustration,isCopyright);
            // Numbering starts at 1 and runs across all selected categories, so every file
            // exported here gets an index. For BookID 42 with one cover and two multi-images, the
            // names end in _1, _2 and _3.
            int idx = 0;
            foreach (KeyValuePair<string, BookImageInfo> kv in urls)
            {
                idx++;
                ExportBookImage(BookID, tgtDir, kv.Key, kv.Value.ImageType, idx);
            }
        }

        /// <summary>
        /// 导出单个图片
        /// </summary>
        /// <param name="bookID"></param>
        /// <param name="tgtDir"></param>
        /// <param name="idx">当为0时，表示不加编号，否则生成的文件名增加编号</param>
        public void ExportBookImage(int BookID, string tgtDir,string srcfile,BookImageType imgtype,int idx)
        {
            // The type label becomes part of the exported file name. An unlisted type leaves the
            // label empty.
            string imgTypeName = "";
            if (imgtype == BookImageType.Copyright)
            {
                imgTypeName = "版权页图";
            }
            else if (imgtype == BookImageType.Cover)
            {
                imgTypeName = "封面";
            }
            else if (imgtype == BookImageType.Illustration)
            {
                imgTypeName = "内页插图";
            }
            else if (imgtype == BookImageType.MultImage)
            {
                imgTypeName = "多主图";
            }

            string tgtFile = "";
            // BookID 42 with a cover and idx 2 gives 42_label_2.jpg, and idx 0 gives 42_label.jpg,
            // where label is the cover's type label. The extension is always .jpg, whatever the
            // format of the source file.
            if (idx > 0)
            {
                tgtFile = string.Format("{0}_{1}_{2}.jpg",BookID,imgTypeName,idx);
            }
            else
            {
                tgtFile = string.Format("{0}_{1}.jpg", BookID, imgTypeName);
            }

            HttpHelper hh = new HttpHelper();
            // srcfile is a display URL from QryBookImages and is fetched over HTTP, not FTP.
            hh.DownloadImage(srcfile, Path.Combine(tgtDir, tgtFile));
        }
        /// <summary>
        /// download book cover directly
        /// </summary>
        /// <param name="BookID"></param>
        /// <param name="tgtfileName"></param>
        public void ExportBookCover(int BookID, string tgtfileName)
        {
            Dictionary<string, BookImageInfo> urls = QryBookImages(BookID, true,false,false,false);
            // Does nothing when the book has no cover. Otherwise any existing target file is
            // deleted before the first cover URL is downloaded to that path.
            if (urls.Count < 1) return;
            
            string srcfile = urls.Keys.First();
            if (File.Exists(tgtfileName)) File.Delete(tgtfileName);

            HttpHelper hh = new HttpHelper();
            hh.DownloadImage(srcfile, tgtfileName);            
        }
    }
}
