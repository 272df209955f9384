using OBModel._01DataTecDtp.BookBaseInfo;
using OBDAL._01DataTecDtp.BookBaseInfo;

namespace PELTEZO._01DataTecDtp.BookBaseInfo
{
    //【BookOriginalsInfo】
    public class BLL_BookOriginalsInfo : BLL_OB<MD_BookOriginalsInfo, DAL_BookOriginalsInfo>
    {

    }
}
