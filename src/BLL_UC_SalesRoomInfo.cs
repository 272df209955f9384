namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_UC_SalesRoomInfo : BLL_OB<MD_UC_SalesRoomInfo, DAL_UC_SalesRoomInfo>
    {
    }
}
