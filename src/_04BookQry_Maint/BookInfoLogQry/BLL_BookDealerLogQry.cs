using OBDAL._04BookQry_Maint.BookInfoLogQry;
using OBModel._04BookQry_Maint.BookInfoLogQry;

namespace PELTEZO._04BookQry_Maint.BookInfoLogQry
{
    /// <summary>
    /// 功能描述：书目接口日志表 业务逻辑类
    /// </summary>
    public class BLL_BookDealerLogQry : BLL_OB<MD_BookDealerLogQry, DAL_BookDealerLogQry>
    {
    }
}
