namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_UC_ShopInfo : BLL_OB<MD_UC_ShopInfo, DAL_UC_ShopInfo>
    {
    }
}
