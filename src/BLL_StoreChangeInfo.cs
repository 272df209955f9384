namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreChangeInfo : BLL_OB<MD_StoreChangeInfo, DAL_StoreChangeInfo>
    {
    }
}
