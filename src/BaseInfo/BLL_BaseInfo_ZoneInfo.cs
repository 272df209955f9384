using OBDAL.BaseInfo;
using OBModel.BaseInfo;
using OBSystem2014.Core.Entity;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_ZoneInfo BLL层
    /// 2014/12/10 13:11:26
    /// </summary>
    public class BLL_BaseInfo_ZoneInfo : BLL_OB<MD_BaseInfo_ZoneInfo, DAL_BaseInfo_ZoneInfo>
    {

    }
}
