using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    //【ProductMark】
    public class BLL_ProductMark : BLL_OB<MD_ProductMark, DAL_ProductMark>
    {

    }
}
