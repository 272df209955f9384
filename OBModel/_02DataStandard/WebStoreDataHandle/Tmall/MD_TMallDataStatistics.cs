/*
 * A model type that adds no members of its own to MD_OB.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.Tmall
{
    public class MD_TMallDataStatistics : MD_OB
    {
    }
}
