/*
 * Data access for MD_BaseInfo_EraInfo models, with no members beyond those DAL_OB supplies.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_EraInfo : DAL_OB<MD_BaseInfo_EraInfo>
    {
    }
}
