using OBDAL._06InternalQry.OnSaleQry;
using OBModel._06InternalQry.OnSaleQry;

namespace PELTEZO._06InternalQry.OnSaleQry
{
    /// <summary>
    /// BLL_OnSaleIndexDealer BLL层
    /// 2014/9/19 11:16:26
    /// </summary>
    public class BLL_OnSaleIndexDealer : BLL_OB<MD_OnSaleIndexDealer,DAL_OnSaleIndexDealer>
    {
    }
}
