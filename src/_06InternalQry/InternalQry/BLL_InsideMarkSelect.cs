using OBDAL._06InternalQry.InternalQry.Child;
using OBModel._06InternalQry.InternalQry;

namespace PELTEZO._06InternalQry.InternalQry
{
    /// <summary>
    /// BLL_InsideMarkSelect BLL层
    /// 2015/8/24 14:31:07
    /// </summary>
    public class BLL_InsideMarkSelect : BLL_OB<MD_InsideMarkSelect,DAL_InsideMarkSelect>
    {
    }
}
