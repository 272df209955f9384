using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【ProductBook】
    public class BLL_ProductBook : BLL_OB<MD_ProductBook, DAL_ProductBook>
    {

    }
}
