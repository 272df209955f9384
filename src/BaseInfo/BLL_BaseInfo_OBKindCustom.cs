using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_OBKindCustom BLL层
    /// 2016/7/19 11:39:40
    /// </summary>
    public class BLL_BaseInfo_OBKindCustom : BLL_OB<MD_BaseInfo_OBKindCustom, DAL_BaseInfo_OBKindCustom>
    {
    }
}
