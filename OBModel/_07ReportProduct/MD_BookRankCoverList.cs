/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._07ReportProduct
{
    public class MD_BookRankCoverList : MD_OB
    {
    }
}
