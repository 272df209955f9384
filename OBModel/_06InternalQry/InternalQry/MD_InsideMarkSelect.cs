/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._06InternalQry.InternalQry
{
    public class MD_InsideMarkSelect : MD_OB
    {
    }
}
