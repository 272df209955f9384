/*
 * Data access for MD_MarkAttribute that uses only the members inherited from DAL_OB.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    public class DAL_MarkAttribute : DAL_OB<MD_MarkAttribute>
    {
    }
}
