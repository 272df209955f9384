namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_PreAutoFeedbackParamsSetting : BLL_OB<MD_PreAutoFeedbackParamsSetting, DAL_PreAutoFeedbackParamsSetting>
    {
    }
}
