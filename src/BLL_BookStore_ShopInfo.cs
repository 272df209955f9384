namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookStore_ShopInfo : BLL_OB<MD_BookStore_ShopInfo, DAL_BookStore_ShopInfo>
    {
    }
}
