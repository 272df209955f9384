/*
 * Data access typed on MD_BaseInfo_SupplyInfo models, adding nothing to DAL_OB's inherited
 * behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_SupplyLinkMan : DAL_OB<MD_BaseInfo_SupplyInfo>
    {
    }
}
