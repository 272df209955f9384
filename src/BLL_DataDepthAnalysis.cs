namespace PELTEZO
{
    using OBModel;using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataDepthAnalysis : BLL_OB<MD_DataDepthAnalysis, DAL_DataDepthAnalysis>
    {
    }
}
