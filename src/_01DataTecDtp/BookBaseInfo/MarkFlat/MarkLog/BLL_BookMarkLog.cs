using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    //【BookMarkLog】
    public class BLL_BookMarkLog : BLL_OB<MD_BookMarkLog, DAL_BookMarkLog>
    {

    }
}
