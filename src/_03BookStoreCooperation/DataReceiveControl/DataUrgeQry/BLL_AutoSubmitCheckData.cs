using OBDAL._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;
using OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;

namespace PELTEZO._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    /// <summary>
    ///  功能描述:自动提交数据日志 业务逻辑类
    /// </summary>
    public class BLL_AutoSubmitCheckData : BLL_OB<MD_AutoSubmitCheckData, DAL_AutoSubmitCheckData>
    {
    }
}
