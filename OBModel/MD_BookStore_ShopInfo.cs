/*
 * Declares a model type that adds no members to those inherited from MD_OB.
 */
namespace OBModel
{
    public class MD_BookStore_ShopInfo : MD_OB
    {
    }
}
