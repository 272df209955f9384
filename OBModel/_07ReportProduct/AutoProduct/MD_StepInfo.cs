/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._07ReportProduct.AutoProduct
{
    public class MD_StepInfo : MD_OB
    {
    }
}
