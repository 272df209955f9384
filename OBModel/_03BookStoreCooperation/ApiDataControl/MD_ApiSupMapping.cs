/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._03BookStoreCooperation.ApiDataControl
{
    public class MD_ApiSupMapping : MD_OB
    {
    }
}
