using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_MontiorATP BLL层
    /// 2015/11/5 14:58:54
    /// </summary>
    public class BLL_BaseInfo_MontiorATP : BLL_OB<MD_BaseInfo_MontiorATP, DAL_BaseInfo_MontiorATP>
    {
    }
}
