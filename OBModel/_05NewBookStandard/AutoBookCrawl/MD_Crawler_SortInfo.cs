/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._05NewBookStandard.AutoBookCrawl
{
    public class MD_Crawler_SortInfo : MD_OB
    {
    }
}
