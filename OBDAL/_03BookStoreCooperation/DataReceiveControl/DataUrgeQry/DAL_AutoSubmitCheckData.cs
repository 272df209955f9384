/*
 * Binds MD_AutoSubmitCheckData to DAL_OB and adds or overrides no member.
 */
using OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;

namespace OBDAL._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    public class DAL_AutoSubmitCheckData : DAL_OB<MD_AutoSubmitCheckData>
    {
    }
}
