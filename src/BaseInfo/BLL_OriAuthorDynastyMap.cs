using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_OriAuthorDynastyMap BLL层
    /// 2015/8/17 13:55:02
    /// </summary>
    public class BLL_OriAuthorDynastyMap : BLL_OB<MD_OriAuthorDynastyMap, DAL_OriAuthorDynastyMap>
    {

    }
}
