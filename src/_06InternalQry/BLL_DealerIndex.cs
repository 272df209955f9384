using OBDAL._06InternalQry.IndexQry;
using OBModel._06InternalQry;
using OBModel._06InternalQry.IndexQry;

namespace PELTEZO._06InternalQry
{
    /// <summary>
    /// BLL_DealerIndex BLL层
    /// 2014/12/19 13:19:45
    /// </summary>
    public class BLL_DealerIndex : BLL_OB<MD_DealerIndex,DAL_DealerIndex>
    {
      
    }
}
