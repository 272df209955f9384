/*
 * Declares no members, so every MD_BookMarkLog call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.MarkLog
{
    public class DAL_BookMarkLog : DAL_OB<MD_BookMarkLog>
    {
    }
}
