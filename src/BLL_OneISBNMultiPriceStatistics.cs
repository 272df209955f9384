namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_OneISBNMultiPriceStatistics : BLL_OB<MD_OneISBNMultiPriceStatistics, DAL_OneISBNMultiPriceStatistics>
    {
    }
}
