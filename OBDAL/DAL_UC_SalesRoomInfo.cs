/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_SalesRoomInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_SalesRoomInfo : DAL_OB<MD_UC_SalesRoomInfo>
    {
    }
}
