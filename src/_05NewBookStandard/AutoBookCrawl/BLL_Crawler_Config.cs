/*
 * Business logic for crawler settings. ExecuteNonQuery is overridden with an empty body, so SQL
 * passed to it does nothing, and DeleteExcel forwards a create time to the data layer.
 */
using OBDAL._05NewBookStandard.AutoBooKCrawl;
using OBModel._05NewBookStandard.AutoBookCrawl;

namespace PELTEZO._05NewBookStandard.AutoBookCrawl
{
    /// <summary>
    /// 功能描述：爬虫信息表 业务逻辑类
    /// </summary>
    public class BLL_Crawler_Config : BLL_OB<MD_Crawler_Config, DAL_Crawler_Config>
    {

        public override void ExecuteNonQuery(string sql)
        {
            
        }
        public int DeleteExcel(string createtime)
        {
            return d.DeleteExcel(createtime);
        }
    }
}
