/*
 * Subclasses MD_OB with an empty body, so every member is inherited.
 */
namespace OBModel
{
    public class MD_BaseInfo_SupplyPrincipal : MD_OB
    {
    }
}
