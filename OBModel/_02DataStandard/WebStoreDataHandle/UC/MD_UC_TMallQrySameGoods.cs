/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.UC
{
    public class MD_UC_TMallQrySameGoods : MD_OB
    {
    }
}
