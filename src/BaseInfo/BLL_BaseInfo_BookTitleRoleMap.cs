using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_BookTitleRoleMap BLL层
    /// 2014/9/19 11:14:56
    /// </summary>
    public class BLL_BaseInfo_BookTitleRoleMap : BLL_OB<MD_BaseInfo_BookTitleRoleMap, DAL_BaseInfo_BookTitleRoleMap>
    {

    }
}
