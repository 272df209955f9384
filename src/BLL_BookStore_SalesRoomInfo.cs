namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookStore_SalesRoomInfo : BLL_OB<MD_BookStore_SalesRoomInfo, DAL_BookStore_SalesRoomInfo>
    {
    }
}
