using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_EraInfo BLL层
    /// 2014/12/29 15:14:04
    /// </summary>
    public class BLL_BaseInfo_EraInfo : BLL_OB<MD_BaseInfo_EraInfo, DAL_BaseInfo_EraInfo>
    {

    }
}
