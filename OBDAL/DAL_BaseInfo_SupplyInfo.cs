/*
 * Data access for MD_BaseInfo_SupplyInfo models, with no members beyond those DAL_OB supplies.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_SupplyInfo : DAL_OB<MD_BaseInfo_SupplyInfo>
    {
    }
}
