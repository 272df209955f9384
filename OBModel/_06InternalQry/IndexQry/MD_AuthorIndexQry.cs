/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._06InternalQry.IndexQry
{
    public class MD_AuthorIndexQry : MD_OB
    {
    }
}
