/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._02DataStandard.WebStoreDataHandle.QualityControl
{
    public class MD_WebStoreQualityControlImport : MD_OB
    {
    }
}
