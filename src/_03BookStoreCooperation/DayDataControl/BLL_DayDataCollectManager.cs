using OBDAL._03BookStoreCooperation.DayDataControl;
using OBModel._03BookStoreCooperation.DayDataControl;

namespace PELTEZO._03BookStoreCooperation.DayDataControl
{
    /// <summary>
    /// 功能描述：数据采集管理表 业务逻辑类
    /// </summary>
    public class BLL_DayDataCollectManager : BLL_OB<MD_DayDataCollectManager, DAL_DayDataCollectManager>
    {

    }
}
