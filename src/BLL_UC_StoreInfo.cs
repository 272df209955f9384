namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_UC_StoreInfo : BLL_OB<MD_UC_StoreInfo, DAL_UC_StoreInfo>
    {
    }
}
