/*
 * Adds no members; carries only the inherited CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.NewBook
{
    public class MD_NBSupAtpSetting : MD_OB
    {
    }
}
