/*
 * Binds MD_DayDataCollectManager to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.DayDataControl;

namespace OBDAL._03BookStoreCooperation.DayDataControl
{
    public class DAL_DayDataCollectManager : DAL_OB<MD_DayDataCollectManager>
    {
    }
}
