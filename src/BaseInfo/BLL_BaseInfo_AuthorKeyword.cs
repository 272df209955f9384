using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_AuthorKeyword BLL层
    /// 2014/9/19 11:15:39
    /// </summary>
    public class BLL_BaseInfo_AuthorKeyword : BLL_OB<MD_BaseInfo_AuthorKeyword, DAL_BaseInfo_AuthorKeyword>
    {

    }
}
