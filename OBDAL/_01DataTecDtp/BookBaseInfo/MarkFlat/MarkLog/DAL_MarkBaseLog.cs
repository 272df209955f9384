/*
 * Data access for MD_MarkBaseLog that uses only the members inherited from DAL_OB.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    public class DAL_MarkBaseLog : DAL_OB<MD_MarkBaseLog>
    {
    }
}
