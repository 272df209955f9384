using OBDAL._06InternalQry.IndexQry;
using OBModel._06InternalQry.IndexQry;

namespace PELTEZO._06InternalQry.IndexQry
{
    /// <summary>
    /// BLL_AuthorIndexQry BLL层
    /// 2014/9/19 11:17:12
    /// </summary>
    public class BLL_AuthorIndexQry : BLL_OB<MD_AuthorIndexQry,DAL_AuthorIndexQry>
    {

    }
}
