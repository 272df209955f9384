/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._03BookStoreCooperation.DayDataControl
{
    public class MD_DayDataCollectManager : MD_OB
    {
    }
}
