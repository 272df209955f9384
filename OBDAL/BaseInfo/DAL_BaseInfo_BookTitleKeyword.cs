/*
 * Data access for MD_BaseInfo_BookTitleKeyword models, with no members beyond those DAL_OB
 * supplies.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_BookTitleKeyword : DAL_OB<MD_BaseInfo_BookTitleKeyword>
    {
    }
}
