/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._07ReportProduct
{
    public class MD_CustomReport : MD_OB
    {
    }
}
