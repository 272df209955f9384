namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreChangeInfo_Details : BLL_OB<MD_StoreChangeInfo_Details, DAL_StoreChangeInfo_Details>
    {
    }
}
