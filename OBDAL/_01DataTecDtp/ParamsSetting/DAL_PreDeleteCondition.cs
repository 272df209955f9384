using OBModel._01AlteFenAllevex.ParamsSetting;

namespace OBDAL._01AlteFenAllevex.ParamsSetting
{
    public class DAL_PreDeleteCondition : DAL_OB<MD_PreDeleteCondition>
    {
    }
}
