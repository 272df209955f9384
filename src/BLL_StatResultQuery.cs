namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StatResultQuery : BLL_OB<MD_StatResultQuery, DAL_StatResultQuery>
    {
    }
}
