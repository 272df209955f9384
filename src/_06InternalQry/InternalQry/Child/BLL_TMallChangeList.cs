using OBDAL._06InternalQry.InternalQry.Child;
using OBModel._06InternalQry.InternalQry.Child;

namespace PELTEZO._06InternalQry.InternalQry.Child
{
    /// <summary>
    /// BLL_TMallChangeList BLL层
    /// 2014/9/19 10:30:51
    /// </summary>
    public class BLL_TMallChangeList : BLL_OB<MD_TMallChangeList,DAL_TMallChangeList>
    {
    }
}
