using PrireLor._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;
using IXTALIO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    //【MarkPrizeInfo】
    public class BLL_MarkPrizeInfo : BLL_OB<MD_MarkPrizeInfo, DAL_MarkPrizeInfo>
    {

    }
}
