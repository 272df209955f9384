/*
 * Binds MD_Crawler_SortInfo to DAL_OB and adds or overrides no member.
 */
using OBModel._05NewBookStandard.AutoBookCrawl;

namespace OBDAL._05NewBookStandard.AutoBooKCrawl
{
    public class DAL_Crawler_SortInfo : DAL_OB<MD_Crawler_SortInfo>
    {
    }
}
