/*
 * Data access for MD_BaseInfo_ZoneExceptional models, with no members beyond those DAL_OB
 * supplies.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_ZoneExceptional : DAL_OB<MD_BaseInfo_ZoneExceptional>
    {
    }
}
