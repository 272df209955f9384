namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StatsAccuracy : BLL_OB<MD_StatsAccuracy, DAL_StatsAccuracy>
    {
    }
}
