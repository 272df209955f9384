using OBDAL._04BookQry_Maint.BookInfoLogQry;
using OBModel._04BookQry_Maint.BookInfoLogQry;

namespace PELTEZO._04BookQry_Maint.BookInfoLogQry
{
    /// <summary>
    /// 功能描述：第三方平台接口基本日志表 业务逻辑类
    /// </summary>
    public class BLL_DealerLogQry_Basic : BLL_OB<MD_DealerLogQry_Basic, DAL_DealerLogQry_Basic>
    {
    }
}
