/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._07ReportProduct.AutoProduct
{
    public class MD_UC_UnitInfo : MD_OB
    {
    }
}
