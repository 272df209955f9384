/*
 * Business logic for crawler categories, with ExecuteNonQuery overridden to pass the SQL straight
 * to the data-layer object d.
 */
using OBDAL._05NewBookStandard.AutoBooKCrawl;
using OBModel._05NewBookStandard.AutoBookCrawl;

namespace PELTEZO._05NewBookStandard.AutoBookCrawl
{
    /// <summary>
    /// 功能描述：爬虫分类表 业务逻辑类
    /// </summary>
    public class BLL_Crawler_SortInfo : BLL_OB<MD_Crawler_SortInfo, DAL_Crawler_SortInfo>
    {
        public override void ExecuteNonQuery(string sql)
        {
            d.ExecuteNonQuery(sql);
        }
    }
}
