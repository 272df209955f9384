namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
	public class BLL_QryRankList : BLL_OB<MD_QryRankList, DAL_QryRankList> 
    {
	}
}
