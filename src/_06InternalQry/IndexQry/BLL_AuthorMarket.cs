using OBDAL._06InternalQry.IndexQry;
using OBModel._06InternalQry.IndexQry;

namespace PELTEZO._06InternalQry.IndexQry
{
    /// <summary>
    /// BLL_AuthorMarket BLL层
    /// 2014/9/19 11:17:27
    /// </summary>
    public class BLL_AuthorMarket : BLL_OB<MD_AuthorMarket,DAL_AuthorMarket>
    {
    }
}
