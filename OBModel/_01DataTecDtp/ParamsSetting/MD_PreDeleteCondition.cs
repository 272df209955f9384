namespace OBModel._01AlteFenAllevex.ParamsSetting
{
    public class MD_PreDeleteCondition : MD_OB
    {
    }
}
