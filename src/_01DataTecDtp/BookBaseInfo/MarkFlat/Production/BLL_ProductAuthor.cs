using PrireLor._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using IXTALIO._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【ProductAuthor】
    public class BLL_ProductAuthor : BLL_OB<MD_ProductAuthor, DAL_ProductAuthor>
    {

    }
}
