/*
 * Exports crawler images for a task into a subfolder of a target directory named after the book
 * date. Each export method sets MD.TaskID and MD.CrawlerID and queries books with its own CmdType:
 * 5 for covers, 12 for multiple main images, 13 for illustrations. It then copies matching files
 * from a subfolder of the configured image root and reports total, done and ImageCnt to the
 * optional callback after each book. ImageDir and ImageCnt keep the folder and count of the last
 * export for the caller.
 */
using OBDAL._05NewBookStandard.AutoBooKCrawl;
using OBModel._05NewBookStandard.AutoBookCrawl;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;

namespace PELTEZO._05NewBookStandard.AutoBookCrawl
{
    /// <summary>
    /// 功能描述：自动上架任务表 业务逻辑类
    /// </summary>
    public class BLL_AutoCrawlTaskManager : BLL_OB<MD_AutoCrawlTaskManager, DAL_AutoCrawlTaskManager>
    {
        public void ExportImage(string CrawlerIDs, int TaskID, string BookDate, string tgtDir, Action<int, int, int> fun)
        {
            // The image root comes from the CrawlerImageDir setting, with a built-in fallback;
            // covers are read from its Cover folder.
            string dir = CommonLib.GlbFuncIntf.ReadCfgAsString("CrawlerImageDir", @"\\192.168.1.105\CrawlerImages$");
            dir = Path.Combine(dir, "Cover");
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);
            // A BookDate of "A1" gives the output folder "A1_爬虫封面" under tgtDir.
            tgtDir = Path.Combine(tgtDir, string.Format("{0}_爬虫封面", BookDate));
            ImageDir = tgtDir;
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);

            MD.TaskID = TaskID.ToString();
            MD.CrawlerID = CrawlerIDs;
            MD.CmdType = 5;
            DataTable dt = GetDataTable();
            int total = dt.Rows.Count;
            int done = 0;
            ImageCnt = 0;
            foreach (DataRow dr in dt.Rows)
            {
                done += 1;
                string img = Path.Combine(dir, dr["BookID"].ToString() + ".jpg");
                string fn = Path.Combine(tgtDir, dr["CrawlerName"].ToString() + "_" + dr["BookID"].ToString() + ".jpg");
                // The .jpg cover is tried first; if it is absent, the .png cover with the same
                // BookID is copied instead, overwriting an earlier copy.
                if (File.Exists(img))
                {
                    File.Copy(img, fn, true);
                }
                else
                {
                    //升级后的图片格式已改为PNG
                    img = Path.Combine(dir, dr["BookID"].ToString() + ".png");
                    fn = Path.Combine(tgtDir, dr["CrawlerName"].ToString() + "_" + dr["BookID"].ToString() + ".png");
                    if (File.Exists(img))
                    {
                        File.Copy(img, fn, true);
                    }
                }
                // The book counts once its target file exists, which also holds for a file left by
                // an earlier run.
                if (File.Exists(fn))
                    ImageCnt += 1;

                // The callback receives the total rows, the rows processed so far and the number
                // of books with an image.
                if (fun != null)
                    fun(total, done, ImageCnt);
            }
        }

        public void ExportMultImage(string CrawlerIDs, int TaskID, string BookDate, string tgtDir, Action<int, int, int> fun)
        {
            string dir = CommonLib.GlbFuncIntf.ReadCfgAsString("CrawlerImageDir", @"\\192.168.1.105\CrawlerImages$");
            dir = Path.Combine(dir, "Other");
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);
            tgtDir = Path.Combine(tgtDir, string.Format("{0}_爬虫多主图", BookDate));
            ImageDir = tgtDir;
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);

            MD.TaskID = TaskID.ToString();
            MD.CrawlerID = CrawlerIDs;
            MD.CmdType = 12;
            DataTable dt = GetDataTable();
            int total = dt.Rows.Count;
            int done = 0;
            ImageCnt = 0;
            foreach (DataRow dr in dt.Rows)
            {
                done += 1;
                DirectoryInfo srcDir = new DirectoryInfo(dir);
                FileInfo[] imgs = srcDir.GetFiles(dr["BookID"].ToString() + "_*");
                int cnt = 0;
                foreach (FileInfo f in imgs)
                {
                    // The StartsWith test re-checks each match against the BookID-and-underscore
                    // prefix.
                    if (f.Name.StartsWith(dr["BookID"].ToString() + "_"))
                    {
                        // Each file keeps its name with the crawler name in front, so 12_1.jpg
                        // from crawler Foo becomes Foo_12_1.jpg.
                        f.CopyTo(Path.Combine(tgtDir, dr["CrawlerName"].ToString() + "_" + f.Name), true);
                        cnt += 1;
                    }
                }
                // ImageCnt counts books, not files: a book with three images adds 1.
                if (cnt > 0)
                    ImageCnt += 1;

                if (fun != null)
                    fun(total, done, ImageCnt);
            }
        }

        /// <summary>
        /// Same flow as ExportMultImage, but reads the Illustration folder and queries with CmdType
        /// 13.
        /// </summary>
        public void ExportIllustration(string CrawlerIDs, int TaskID, string BookDate, string tgtDir, Action<int, int, int> fun)
        {
            string dir = CommonLib.GlbFuncIntf.ReadCfgAsString("CrawlerImageDir", @"\\192.168.1.105\CrawlerImages$");
            dir = Path.Combine(dir, "Illustration");
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);
            tgtDir = Path.Combine(tgtDir, string.Format("{0}_爬虫内页插图", BookDate));
            ImageDir = tgtDir;
            if (!Directory.Exists(tgtDir)) Directory.CreateDirectory(tgtDir);

            MD.TaskID = TaskID.ToString();
            MD.CrawlerID = CrawlerIDs;
            MD.CmdType = 13;
            DataTable dt = GetDataTable();
            int total = dt.Rows.Count;
            int done = 0;
            ImageCnt = 0;
            foreach (DataRow dr in dt.Rows)
            {
                done += 1;
                DirectoryInfo srcDir = new DirectoryInfo(dir);
                FileInfo[] imgs = srcDir.GetFiles(dr["BookID"].ToString() + "_*");
                int cnt = 0;
                foreach (FileInfo f in imgs)
                {
                    if (f.Name.StartsWith(dr["BookID"].ToString() + "_"))
                    {
                        f.CopyTo(Path.Combine(tgtDir, dr["CrawlerName"].ToString() + "_" + f.Name), true);
                        cnt += 1;
                    }
                }
                if (cnt > 0)
                    ImageCnt += 1;

                if (fun != null)
                    fun(total, done, ImageCnt);
            }
        }

        /// <summary>
        /// Set to the output folder of the most recent export.
        /// </summary>
        public string ImageDir { get; set; }

        /// <summary>
        /// Reset to 0 at the start of each export.
        /// </summary>
        public int ImageCnt { get; set; }

        public int TaskDownloadImageIsWaiting(int taskid)
        {
            return d.TaskDownloadImageIsWaiting(taskid);
        }
    }
}
