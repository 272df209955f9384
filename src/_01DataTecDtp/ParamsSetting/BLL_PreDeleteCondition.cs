/*
 * Binds the delete-condition model to its data-access class through BLL_OB, adding no members.
 */
namespace PELTEZO._01DataTecDtp.ParamsSetting
{
    public class BLL_PreDeleteCondition : BLL_OB<OBModel._01DataTecDtp.ParamsSetting.MD_PreDeleteCondition,
                 OBDAL._01DataTecDtp.ParamsSetting.DAL_PreDeleteCondition>
    {
    }
}
