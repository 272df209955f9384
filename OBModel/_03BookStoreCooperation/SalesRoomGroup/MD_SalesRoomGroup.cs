/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._03BookStoreCooperation.SalesRoomGroup
{
    public class MD_SalesRoomGroup : MD_OB
    {
    }
}
