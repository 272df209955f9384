/*
 * Adds no members; MD_DataSalesRoomGroup is read and written through DAL_OB alone.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataSalesRoomGroup : DAL_OB<MD_DataSalesRoomGroup>
    {
    }
}
