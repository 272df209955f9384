namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_OneISBNPriceMultiTitle : BLL_OB<MD_OneISBNPriceMultiTitle, DAL_OneISBNPriceMultiTitle>
    {
    }
}
