using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 半年选书查
    /// </summary>
    public class BLL_HalfYearSelectResult : BLL_OB<MD_HalfYearSelectResult, DAL_HalfYearSelectResult>
    {
    }
}
