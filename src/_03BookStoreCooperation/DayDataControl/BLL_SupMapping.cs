using OBDAL._03BookStoreCooperation.DayDataControl;
using OBModel._03BookStoreCooperation.DayDataControl;

namespace PELTEZO._03BookStoreCooperation.DayDataControl
{
    /// <summary>
    /// 功能描述：供应商映射设置表 业务逻辑类
    /// </summary>
    public class BLL_SupMapping : BLL_OB<MD_SupMapping, DAL_SupMapping>
    {
    }
}
