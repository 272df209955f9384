using PrireLor._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;
using IXTALIO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    //【MarkPrizeTypeDic】
    public class BLL_MarkPrizeTypeDic : BLL_OB<MD_PrizeTypeDic, DAL_MarkPrizeTypeDic>
    {

    }
}
