namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StatsAutoKindAlgorithmRS : BLL_OB<MD_StatsAutoKindAlgorithmRS, DAL_StatsAutoKindAlgorithmRS>
    {
    }
}
