/*
 * Declares no members, so every MD_KindAcurracyQuery call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo.KindAcurracy;

namespace OBDAL._01DataTecDtp.BookBaseInfo.KindAcurracy
{
    public class DAL_KindAcurracyQuery : DAL_OB<MD_KindAcurracyQuery>
    {
    }
}
