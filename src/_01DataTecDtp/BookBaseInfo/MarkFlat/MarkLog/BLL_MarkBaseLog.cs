using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    //【MarkBaseLog】
    public class BLL_MarkBaseLog : BLL_OB<MD_MarkBaseLog, DAL_MarkBaseLog>
    {

    }
}
