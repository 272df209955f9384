/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._06InternalQry.InternalQry.Child
{
    public class MD_TMallChangeList : MD_OB
    {
    }
}
