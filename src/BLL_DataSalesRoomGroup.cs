namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataSalesRoomGroup : BLL_OB<MD_DataSalesRoomGroup, DAL_DataSalesRoomGroup>
    {
    }
}
