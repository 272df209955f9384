/*
 * A model that extends MD_OB with two string properties: a task ID and a crawler ID list.
 */
namespace OBModel._05NewBookStandard.AutoBookCrawl
{
    public class MD_AutoCrawlTaskManager : MD_OB
    {
        public string TaskID { get; set; }
        /// <summary>The crawlers' IDs, comma-separated.</summary>
        public string CrawlerID { get; set; }
    }
}
