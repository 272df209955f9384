/*
 * Declares no members, so every MD_MarkPrizeInfo call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    public class DAL_MarkPrizeInfo : DAL_OB<MD_MarkPrizeInfo>
    {
    }
}
