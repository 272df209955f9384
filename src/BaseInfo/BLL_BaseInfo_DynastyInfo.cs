using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_DynastyInfo BLL层
    /// 2014/9/19 11:13:06
    /// </summary>
    public class BLL_BaseInfo_DynastyInfo : BLL_OB<MD_BaseInfo_DynastyInfo, DAL_BaseInfo_DynastyInfo>
    {

    }
}
