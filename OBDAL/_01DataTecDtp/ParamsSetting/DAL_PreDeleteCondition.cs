/*
 * Declares no members, so every MD_PreDeleteCondition call runs DAL_OB's inherited code.
 */
using OBModel._01DataTecDtp.ParamsSetting;

namespace OBDAL._01DataTecDtp.ParamsSetting
{
    public class DAL_PreDeleteCondition : DAL_OB<MD_PreDeleteCondition>
    {
    }
}
