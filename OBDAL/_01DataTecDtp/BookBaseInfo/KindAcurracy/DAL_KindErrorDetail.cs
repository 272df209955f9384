/*
 * Declares no members, so every MD_KindErrorDetail call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo.KindAcurracy;

namespace OBDAL._01DataTecDtp.BookBaseInfo.KindAcurracy
{
    public class DAL_KindErrorDetail : DAL_OB<MD_KindErrorDetail>
    {
    }
}
