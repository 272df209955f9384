using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_StdPrincipal BLL层
    /// 2016/8/8 10:27:09
    /// </summary>
    public class BLL_StdPrincipal : BLL_OB<MD_StdPrincipal, DAL_StdPrincipal>
    {

    }
}
