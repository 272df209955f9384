/*
 * Data access for MD_BaseInfo_BookTitleRoleMap models, adding nothing to DAL_OB's inherited
 * behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_BookTitleRoleMap : DAL_OB<MD_BaseInfo_BookTitleRoleMap>
    {
    }
}
