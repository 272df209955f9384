/*
 * Adds nothing to DAL_OB, so its default queries run on table MonthSelect.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_MonthSelect : DAL_OB<MD_MonthSelect>
    {
    }
}
