using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    //【MarkPrizeTypeDic】
    public class BLL_MarkPrizeTypeDic : BLL_OB<MD_PrizeTypeDic, DAL_MarkPrizeTypeDic>
    {

    }
}
