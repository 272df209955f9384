using OBDAL._03BookStoreCooperation.ApiDataControl;
using OBModel._03BookStoreCooperation.ApiDataControl;

namespace PELTEZO._03BookStoreCooperation.ApiDataControl
{
    /// <summary>
    /// 功能描述：API-供应商映射设置表 业务逻辑类
    /// </summary>
    public class BLL_ApiSupMapping : BLL_OB<MD_ApiSupMapping, DAL_ApiSupMapping>
    {
    }
}
