/*
 * Declares no members, so every MD_MarkConfigRule call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat
{
    public class DAL_MarkConfigRule : DAL_OB<MD_MarkConfigRule>
    {
    }
}
