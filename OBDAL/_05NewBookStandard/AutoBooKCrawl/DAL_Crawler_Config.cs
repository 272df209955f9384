using OBModel._05NewBookStandard.AutoBookCrawl;

namespace OBDAL._05NewBookStandard.AutoBooKCrawl
{
    public class DAL_Crawler_Config : DAL_OB<MD_Crawler_Config>
    {
        /// <summary>Deletes the crawlers imported from a spreadsheet at createtime; the rows deleted.</summary>
        public int DeleteExcel(string createtime)
        {
            return DAL_GlbVar.ExecuteNonQuery("DELETE FROM Crawler_Config WHERE CreateTime = @createtime", new { createtime });
        }
    }
}
