namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StorePublishMapping : BLL_OB<MD_StorePublishMapping, DAL_StorePublishMapping>
    {
    }
}
