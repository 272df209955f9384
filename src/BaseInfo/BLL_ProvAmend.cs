using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_ProvAmend BLL层
    /// 2016/9/29 9:40:15
    /// </summary>
    public class BLL_ProvAmend : BLL_OB<MD_ProvAmend, DAL_ProvAmend>
    {

    }
}
