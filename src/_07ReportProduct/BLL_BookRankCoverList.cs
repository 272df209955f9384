using OBDAL._07ReportProduct;
using OBModel._07ReportProduct;

namespace PELTEZO._07ReportProduct
{
    /// <summary>
    /// BLL_BookRankCoverList BLL层
    /// 2014/10/20 10:51:34
    /// </summary>
    public class BLL_BookRankCoverList : BLL_OB<MD_BookRankCoverList,DAL_BookRankCoverList>
    {

    }
}
