using OBDAL._06InternalQry.IndexQry;
using OBModel._06InternalQry.IndexQry;

namespace PELTEZO._06InternalQry.IndexQry
{
    /// <summary>
    /// BLL_OBIndexQry BLL层
    /// 2014/9/19 11:17:00
    /// </summary>
    public class BLL_OBIndexQry : BLL_OB<MD_OBIndexQry,DAL_OBIndexQry>
    {

    }
}
