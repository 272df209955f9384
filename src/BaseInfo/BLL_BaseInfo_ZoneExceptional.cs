using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_ZoneExceptional BLL层
    /// 2014/9/19 11:16:55
    /// </summary>
    public class BLL_BaseInfo_ZoneExceptional : BLL_OB<MD_BaseInfo_ZoneExceptional, DAL_BaseInfo_ZoneExceptional>
    {

    }
}
