namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookRankListAudit : BLL_OB<MD_BookRankListAudit, DAL_BookRankListAudit>
    {
    }
}
