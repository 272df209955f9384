/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._06InternalQry
{
    public class MD_DealerIndex : MD_OB
    {
    }
}
