/*
 * Binds MD_ApiSupMapping to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.ApiDataControl;

namespace OBDAL._03BookStoreCooperation.ApiDataControl
{
    public class DAL_ApiSupMapping : DAL_OB<MD_ApiSupMapping>
    {
    }
}
