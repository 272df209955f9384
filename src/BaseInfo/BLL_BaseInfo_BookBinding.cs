using OBDAL.BaseInfo;
using OBModel;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_BookBinding BLL层
    /// 2014/9/19 11:12:52
    /// </summary>
    public class BLL_BaseInfo_BookBinding : BLL_OB<MD_BaseInfo_BookBinding, DAL_BaseInfo_BookBinding>
    {

    }
}
