/*
 * Binds MD_SalesRoomGroup to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.SalesRoomGroup;

namespace OBDAL._03BookStoreCooperation.SalesRoomGroup
{
    public class DAL_SalesRoomGroup : DAL_OB<MD_SalesRoomGroup>
    {
    }
}
