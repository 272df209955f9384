/*
 * Declares no members, so every MD_BookOriginalsInfo call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo;

namespace OBDAL._01DataTecDtp.BookBaseInfo
{
    public class DAL_BookOriginalsInfo : DAL_OB<MD_BookOriginalsInfo>
    {
    }
}
