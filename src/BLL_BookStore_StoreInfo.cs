namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookStore_StoreInfo : BLL_OB<MD_BookStore_StoreInfo, DAL_BookStore_StoreInfo>
    {
    }
}
