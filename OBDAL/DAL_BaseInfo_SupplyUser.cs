/*
 * Data access for MD_BaseInfo_SupplyUser models, with no members beyond those DAL_OB supplies.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_SupplyUser : DAL_OB<MD_BaseInfo_SupplyUser>
    {
    }
}
