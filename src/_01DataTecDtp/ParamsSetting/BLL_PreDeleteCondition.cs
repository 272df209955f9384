namespace PELTEZO._01DataTecDtp.ParamsSetting
{
    /// <summary>
    /// Data access for delete conditions, inherited unchanged from BLL_OB.
    /// </summary>
    public class BLL_PreDeleteCondition : BLL_OB<OBModel._01AlteFenAllevex.ParamsSetting.MD_PreDeleteCondition,
                 OBDAL._01AlteFenAllevex.ParamsSetting.DAL_PreDeleteCondition>
    {
    }
}
