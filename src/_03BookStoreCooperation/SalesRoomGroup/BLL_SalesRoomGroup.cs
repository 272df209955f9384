using OBDAL._03BookStoreCooperation.SalesRoomGroup;
using OBModel._03BookStoreCooperation.SalesRoomGroup;

namespace PELTEZO._03BookStoreCooperation.SalesRoomGroup
{
    /// <summary>
    /// 功能描述：销售配货站点分组表 业务逻辑类
    /// </summary>
    public class BLL_SalesRoomGroup : BLL_OB<MD_SalesRoomGroup, DAL_SalesRoomGroup>
    {
    }
}
