using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_AuthorRole BLL层
    /// 2014/9/19 11:15:54
    /// </summary>
    public class BLL_BaseInfo_AuthorRole : BLL_OB<MD_BaseInfo_AuthorRole, DAL_BaseInfo_AuthorRole>
    {

    }
}
