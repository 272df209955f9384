using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_AuthorKeywordRoleMap BLL层
    /// 2014/12/9 15:29:15
    /// </summary>
    public class BLL_BaseInfo_AuthorKeywordRoleMap : BLL_OB<MD_BaseInfo_AuthorKeywordRoleMap, DAL_BaseInfo_AuthorKeywordRoleMap>
    {

    }
}
