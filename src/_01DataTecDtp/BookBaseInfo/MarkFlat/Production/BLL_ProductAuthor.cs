using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【ProductAuthor】
    public class BLL_ProductAuthor : BLL_OB<MD_ProductAuthor, DAL_ProductAuthor>
    {

    }
}
