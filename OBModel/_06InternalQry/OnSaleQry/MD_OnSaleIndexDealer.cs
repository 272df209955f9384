/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._06InternalQry.OnSaleQry
{
    public class MD_OnSaleIndexDealer : MD_OB
    {
    }
}
