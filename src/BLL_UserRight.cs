using OBDAL;
using OBModel;
using CommonLib;

namespace PELTEZO
{
    /// <summary>
    /// BLL_UserRight 的摘要说明
    /// </summary>
    public class BLL_UserRight : BLL_OB<MD_UserRight, OBDAL.DAL_UserRight>
    {
    }
}
