/*
 * An empty subclass: MD_BookStore_SalesRoomInfo gets all its data access from DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookStore_SalesRoomInfo : DAL_OB<MD_BookStore_SalesRoomInfo>
    {
    }
}
