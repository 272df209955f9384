namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataStoreRoom : BLL_OB<MD_DataStoreRoom, DAL_DataStoreRoom>
    {
    }
}
