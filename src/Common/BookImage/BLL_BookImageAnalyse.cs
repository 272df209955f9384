/*
 * Sorts book images into kinds by posting them, base64-encoded and comma-joined, to an
 * image-analysis HTTP service, then maps the numeric codes it returns onto BookImageKind values.
 * The cover and multi-image entry points get image URLs through BLL_BookImage, download each image
 * and pass it to the batch analyser. The file-based overloads open images from disk and follow the
 * same path. Every result list starts as 未知 and keeps that value wherever the service fails or
 * answers in the wrong shape. BatchAnalyseBookImage splits a folder's images into batches and
 * moves each file into a subfolder named after its kind; the Update methods store a kind through
 * the base UpDate.
 */
using CommonLib;
using OBDAL.Common;
using OBModel.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PELTEZO.Common.BookImage
{
    public class BookImageInfo
    {
        public BookImageInfo()
        {
            // ImageText starts as an empty string rather than null; the other properties keep
            // their type defaults.
            ImageText = "";
        }
        /// <summary>
        /// 图片类型
        /// </summary>
        public BookImageType ImageType { get; set; }
        /// <summary>
        /// 图片ID
        /// </summary>
        public int ImageID { get; set; }
        /// <summary>
        /// 图片标记
        /// </summary>
        public int ImageFlag { get; set; }
        /// <summary>
        /// 图片附加文字信息
        /// </summary>
        public string ImageText { get; set; }
    }

    public class BLL_BookImageAnalyse : BLL_OB<OBModel.Common.MD_BookImage, OBDAL.Common.DAL_BookImage>
    {
        #region 图片分析相关接口

        /// <summary>
        /// Created on first use by either URL-based method, then reused by later calls on the same
        /// instance.
        /// </summary>
        private BLL_BookImage bll_img;
        public BookImageKind AnalyseCoverImageKind(int bookId)
        {
            if (bll_img == null)
            {
                bll_img = new BLL_BookImage();
            }
            string coverUrl = bll_img.GetBookCoverUrl(bookId);
            // A book with no cover URL gets 未知 without any download or service call.
            if (string.IsNullOrEmpty(coverUrl))
            {
                return BookImageKind.未知;
            }
            // The downloaded image is disposed inside AnalyseImageKind once it has been encoded.
            var image = new HttpHelper().DownloadImage(coverUrl);
            return AnalyseImageKind(image, BookImageType.Cover);
        }

        /// <summary>
        /// 分析多图图片类型
        /// </summary>
        /// <param name="bookId"></param>
        /// <returns></returns>
        public Dictionary<int, BookImageKind> AnalyseMultImageKind(int bookId)
        {
            Dictionary<int, BookImageKind> ret = new Dictionary<int, BookImageKind>();
            if (bll_img == null)
            {
                bll_img = new BLL_BookImage();
            }
            // Each entry pairs an image URL (Key) with its info (Value), and the Value's ImageID
            // keys the result.
            var multIongUrls = bll_img.QryBookImages(bookId, false, true, false, false);
            foreach (var url in multIongUrls)
            {
                var imageId = url.Value.ImageID;
                // Images are downloaded and sent one request per image, not as one batch.
                var image = new HttpHelper().DownloadImage(url.Key);
                var kind = AnalyseImageKind(image, BookImageType.MultImage);
                // Dictionary.Add throws ArgumentException if two entries share an ImageID.
                ret.Add(imageId, kind);
            }
            return ret;
        }

        /// <summary>
        /// 分析单张图片类型
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="imageType">图片类型</param>
        /// <returns>返回图片的类型</returns>
        public BookImageKind AnalyseImageKind(System.Drawing.Image image, BookImageType imageType)
        {
            // Wraps the image in a one-element list and takes the single result; the image is
            // disposed by that call.
            return AnalyseImageKind(new List<System.Drawing.Image>() { image }, imageType)[0];
        }

        /// <summary>
        /// 批量分析图片类型
        /// </summary>
        /// <param name="images">图片</param>
        /// <param name="imageType">图片类型</param>
        /// <returns>返回图片集合对应的类型</returns>
        public List<BookImageKind> AnalyseImageKind(List<System.Drawing.Image> images, BookImageType imageType)
        {
            // One 未知 per input keeps the list aligned with the inputs, so every early return and
            // the catch below give a full-length answer.
            List<BookImageKind> ret = new List<BookImageKind>();
            foreach (var image in images)
            {
                ret.Add(BookImageKind.未知);
            }
            try
            {
                string data = "";
                try
                {
                    foreach (var image in images)
                    {
                        // The payload is the images' base64 strings joined by commas; for images
                        // A, B and C it becomes "A,B,C" once the trailing comma is trimmed.
                        data = data + ImageUtil.GetImageBase64String(image) + ",";
                    }
                    data = data.TrimEnd(',');
                }
                finally
                {
                    // The images are disposed here, after encoding (also when it fails), so callers
                    // must not use them after this call. Images opened with Image.FromFile keep their
                    // files locked until disposed, and BatchAnalyseBookImage moves those files afterwards.
                    foreach (var image in images)
                    {
                        image.Dispose();
                    }
                }

                dynamic param = new System.Dynamic.ExpandoObject();
                // The service gets 1 for Cover and 2 for every other image type.
                param.imageType = imageType == BookImageType.Cover ? 1 : 2;
                param.imageString = data;

                // The URL is read from the BookImageAnalyseUrl setting, with a built-in default.
                string response = new HttpHelper().HttpPost(GlbFuncIntf.ReadCfgAsString("BookImageAnalyseUrl", "http://203.0.113.10:1030/bookimage-analyse"), JsonUtil.DynamicToJson(param));
                // A reply lacking any of the words code, data or message is rejected before JSON
                // parsing, so all results stay 未知.
                if (!response.Contains("code") || !response.Contains("data") || !response.Contains("message"))
                    return ret;

                dynamic obj = JsonUtil.JsonToDynamic(response);
                // A code of 0 marks failure and returns all 未知.
                var code = Convert.ToInt32(obj.code);
                string message = obj.message.ToString();
                //失败
                if (code == 0)
                {
                    return ret;
                }

                // The data field is read as comma-separated codes with outer commas removed; if
                // their count differs from the inputs, nothing is mapped. With an empty input list
                // an empty data string still splits into one element, so the count check returns
                // the empty list.
                var rs = obj.data.ToString().Trim().Trim(',').Split(',');

                if (rs.Length != ret.Count)
                {
                    return ret;
                }

                // Codes map by position, so rs[i] classifies images[i]; a Cover reply of "2,0"
                // gives 平封 then 立封. A code outside the table for its image type leaves that entry
                // 未知.
                for (int i = 0; i < rs.Length; i++)
                {
                    //封面图片类型 BookImageType.Cover  Kind 0 立封 1 其它 2 平封
                    if (imageType == BookImageType.Cover)
                    {
                        if (rs[i].Trim() == "0")
                        {
                            ret[i] = BookImageKind.立封;
                        }
                        else if (rs[i].Trim() == "1")
                        {
                            ret[i] = BookImageKind.其它;
                        }
                        else if (rs[i].Trim() == "2")
                        {
                            ret[i] = BookImageKind.平封;
                        }
                    }
                    else//多图图片类型 BookImageType.MultImage 图片类型: 0 版权页 1 封底 2 立体图 3 其它图 4 平面图
                    {
                        if (rs[i].Trim() == "0")
                        {
                            ret[i] = BookImageKind.版权;
                        }
                        else if (rs[i].Trim() == "1")
                        {
                            ret[i] = BookImageKind.封底;
                        }
                        else if (rs[i].Trim() == "2")
                        {
                            ret[i] = BookImageKind.立封;
                        }
                        else if (rs[i].Trim() == "3")
                        {
                            ret[i] = BookImageKind.其它;
                        }
                        else if (rs[i].Trim() == "4")
                        {
                            ret[i] = BookImageKind.平封;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any failure in encoding, posting or parsing is written to the console and
                // swallowed, and the list is still returned, normally all 未知.
                Console.WriteLine(ex.Message);
            }

            // A full garbage collection runs on every call, failed ones included.
            System.GC.Collect();

            return ret;
        }


        /// <summary>
        /// 分析单张图片类型
        /// </summary>
        /// <param name="imageFile">图片文件路径</param>
        /// <param name="imageType">图片类型</param>
        /// <returns>返回图片的类型</returns>
        public BookImageKind AnalyseImageKind(string imageFile, BookImageType imageType)
        {
            // Single-file wrapper; a missing or unreadable file throws out of here instead of
            // returning 未知.
            return AnalyseImageKind(new List<string>() { imageFile }, imageType)[0];
        }

        /// <summary>
        /// 批量分析图片类型
        /// </summary>
        /// <param name="imageFiles">图片文件路径集合</param>
        /// <param name="imageType">图片类型</param>
        /// <returns>返回图片集合对应的类型</returns>
        public List<BookImageKind> AnalyseImageKind(List<string> imageFiles, BookImageType imageType)
        {
            // From here on, the list overload owns the opened images and disposes them.
            List<System.Drawing.Image> images = new List<System.Drawing.Image>();
            foreach (var file in imageFiles)
            {
                // Image.FromFile throws on a missing or unreadable file; images already opened in
                // this loop are then disposed before the error goes on.
                try { images.Add(System.Drawing.Image.FromFile(file)); }
                catch { images.ForEach(i => i.Dispose()); throw; }
            }
            return AnalyseImageKind(images, imageType);
        }

        /// <summary>
        /// 更新封面图片类型
        /// </summary>
        /// <param name="bookId"></param>
        /// <param name="imageKind">图片类型</param>
        public void UpdateCoverImageKind(int bookId, BookImageKind imageKind)
        {
            // A cover is identified by book ID under BookImageType.Cover; the kind is stored as
            // its enum integer value and sent with the CMD_BookImageKind command.
            MD.ImageType = Convert.ToInt32(BookImageType.Cover);
            MD.BookID = bookId;
            MD.ImageKind = Convert.ToInt32(imageKind);
            MD.CmdType = OBSystem2014.Core.Enum.MD_CmdType.CMD_BookImageKind;
            UpDate();
        }

        /// <summary>
        /// 更新多图图片类型
        /// </summary>
        /// <param name="imageId">图片ID</param>
        /// <param name="imageKind">图片类型</param>
        public void UpdateMultImageKind(int imageId, BookImageKind imageKind)
        {
            // A multi-image entry is identified by its image ID instead of the book ID.
            MD.ImageType = Convert.ToInt32(BookImageType.MultImage);
            MD.ImageID = imageId;
            MD.ImageKind = Convert.ToInt32(imageKind);
            MD.CmdType = OBSystem2014.Core.Enum.MD_CmdType.CMD_BookImageKind;
            UpDate();
        }


              
        /// <summary>
        /// 批量分析本地图片，分类：立封、平封、其它图、封底、版权页
        /// </summary>
        /// <param name="dir"></param>
        public void BatchAnalyseBookImage(string dir, BookImageType bookImageType, Action<int, int> action, Action<string,string> result)
        {
            // Only the top level of dir is scanned, and only once, so files later moved into kind
            // subfolders are not picked up again.
            List<string> files = new List<string>();
            DirectoryInfo dirInfo = new DirectoryInfo(dir);
            //筛选图片格式文件
            FileInfo[] fileInfo = dirInfo.GetFiles();
            string extension;
            foreach (FileInfo NextFile in fileInfo)  //遍历文件
            {
                // The lower-cased extension only has to end with one of these letter groups, so
                // ".JPG" and ".Jpeg" both match.
                extension = Path.GetExtension(NextFile.Name).ToLower();
                if (extension.EndsWith("png") || extension.EndsWith("jpg") || extension.EndsWith("bmp") || extension.EndsWith("jpeg") || extension.EndsWith("gif"))
                {
                    files.Add(NextFile.FullName);
                }
            }
            // A folder with no matching images returns before the progress callback is ever
            // called.
            if (files.Count <= 0)
            {
                return;
            }
            
            //文件总数
            int totalCount = files.Count;
            //已处理的文件数
            int processCount = 0;
            //本批图片总大小
            long size = 0L;
            //批量处理的图片集合，最多10张
            List<string> currBatch = new List<string>();
            foreach (var file in files)
            {
                // Progress is reported as (total, processed) before the file joins a batch, so
                // (25, 25) arrives before the last batch is analysed.
                processCount += 1;
                if (action != null)
                {
                    action(totalCount, processCount);
                }
                //图片大小增加
                size += new FileInfo(file).Length;
                //增加一张
                currBatch.Add(file);
                //小于8M，并且不多于10张
                if (size >= 8 * 1024 * 1024 || currBatch.Count >= 10)
                {
                    // A batch is sent once its total size reaches 8 MiB or it holds 10 files, so
                    // the file that crosses the size limit stays in that batch: three 3 MiB files
                    // form one 9 MiB batch. Twenty-five small files go out as 10, then 10, then 5
                    // after the loop.
                    BatchAnalyseBookImage(dir, currBatch, bookImageType, result);
                    //重置图片大小计数
                    size = 0L;
                    //清空批次
                    currBatch.Clear();
                }
            }
            //处理余下的图片集合
            if (currBatch.Count > 0)
            {
                // Sends the final batch, which is smaller than either limit.
                BatchAnalyseBookImage(dir, currBatch, bookImageType, result);
            }
        }

        /// <summary>
        /// 最小单元批量处理图片：一批最多10张
        /// </summary>
        /// <param name="dir"></param>
        /// <param name="files"></param>
        /// <param name="bookImageType"></param>
        private void BatchAnalyseBookImage(string dir, List<string> files, BookImageType bookImageType, Action<string, string> result)
        {
            // Results come back in the same order as files, so rs[i] belongs to files[i].
            var rs = AnalyseImageKind(files, bookImageType);
            for (int i = 0; i < rs.Count; i++)
            {
                string imageKind;
                if (rs[i] == BookImageKind.立封)
                {
                    imageKind = "立体图";
                }
                else if (rs[i] == BookImageKind.平封)
                {
                    imageKind = "平面图";
                }
                else if (rs[i] == BookImageKind.其它)
                {
                    imageKind = "其它图";
                }
                else if (rs[i] == BookImageKind.封底)
                {
                    imageKind = "封底";
                }
                else if (rs[i] == BookImageKind.版权)
                {
                    imageKind = "版权页";
                }
                else
                {
                    imageKind = "未知";
                }
                // Each kind, 未知 included, gets a subfolder under dir, created the first time it is
                // needed.
                initDirectory(Path.Combine(dir, imageKind));

                // File.Move throws if a file of that name already sits in the kind folder, and the
                // exception leaves the rest of the batch unmoved.
                File.Move(files[i], Path.Combine(dir, imageKind, Path.GetFileName(files[i])));

                if (result != null)
                {
                    // The callback gets the original path and the kind folder name after the move.
                    result(files[i], imageKind);
                }
            }
        }

        private void initDirectory(string dir)
        {
            if (!Directory.Exists(dir))
            {
                Directory.CreateDirectory(dir);
            }
        }

        #endregion 图片分析相关接口
    }
}
