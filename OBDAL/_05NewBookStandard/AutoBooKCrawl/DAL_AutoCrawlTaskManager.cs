using System;
using System.Data;
using OBModel._05NewBookStandard.AutoBookCrawl;

namespace OBDAL._05NewBookStandard.AutoBooKCrawl
{
    public class DAL_AutoCrawlTaskManager : DAL_OB<MD_AutoCrawlTaskManager>
    {
        public override DataTable GetDataTable(MD_AutoCrawlTaskManager md)
        {
            switch (md.CmdType)
            {
                case 5:  // the task's books whose covers,
                case 12: // gallery images
                case 13: // or illustrations are exported: those the crawlers in CrawlerID fetched, with the crawler's name
                    return DAL_GlbVar.GetDataTable(@"SELECT t.BookID, c.CrawlerName FROM AutoCrawlTaskManager t JOIN Crawler_Config c ON c.ID = t.CrawlerID
                        WHERE t.TaskID = @TaskID AND instr(',' || replace(@CrawlerID, ' ', '') || ',', ',' || t.CrawlerID || ',') > 0
                        ORDER BY t.BookID, t.CrawlerID", md);
            }
            return base.GetDataTable(md);
        }

        /// <summary>The task's books whose images still wait for download.</summary>
        public int TaskDownloadImageIsWaiting(int taskid)
        {
            return Convert.ToInt32(DAL_GlbVar.Scalar("SELECT COUNT(*) FROM AutoCrawlTaskManager WHERE TaskID = @taskid AND IFNULL(DownloadImageStatus, 0) = 0", new { taskid }));
        }
    }
}
