/*
 * A model that extends MD_OB with a crawler name and a creation time, both kept as strings.
 */
namespace OBModel._05NewBookStandard.AutoBookCrawl
{
    public class MD_Crawler_Config : MD_OB
    {
        public string CrawlerName { get; set; }
        public string CreateTime { get; set; }
    }
}
