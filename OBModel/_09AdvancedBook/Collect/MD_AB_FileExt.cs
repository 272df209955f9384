/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._09AdvancedBook.Collect
{
    public class MD_AB_FileExt : MD_OB
    {
    }
}
