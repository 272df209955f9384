/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._03BookStoreCooperation.SelectBookStroe
{
    public class MD_RetailSelect : MD_OB
    {
    }
}
