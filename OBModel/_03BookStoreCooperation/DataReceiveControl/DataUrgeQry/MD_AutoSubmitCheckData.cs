/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    public class MD_AutoSubmitCheckData : MD_OB
    {
    }
}
