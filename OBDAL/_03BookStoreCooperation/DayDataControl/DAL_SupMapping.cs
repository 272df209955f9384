/*
 * Binds MD_SupMapping to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.DayDataControl;

namespace OBDAL._03BookStoreCooperation.DayDataControl
{
    public class DAL_SupMapping : DAL_OB<MD_SupMapping>
    {
    }
}
