using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 半年选书查 - 条件
    /// </summary>
    public class BLL_HalfYearSelect : BLL_OB<MD_HalfYearSelect, DAL_HalfYearSelect>
    {
    }
}
