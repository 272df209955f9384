using OBDAL.BaseInfo;
using OBModel.BaseInfo;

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
