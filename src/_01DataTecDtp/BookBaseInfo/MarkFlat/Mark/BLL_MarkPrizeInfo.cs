using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    //【MarkPrizeInfo】
    public class BLL_MarkPrizeInfo : BLL_OB<MD_MarkPrizeInfo, DAL_MarkPrizeInfo>
    {

    }
}
