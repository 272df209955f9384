/*
 * No members of its own: only MD_OB's CmdType and sqlCondition.
 */
namespace OBModel._01DataTecDtp.ParamsSetting
{
    public class MD_PreDeleteCondition : MD_OB
    {
    }
}
