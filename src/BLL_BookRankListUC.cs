namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookRankListUC : BLL_OB<MD_BookRankListUC, DAL_BookRankListUC>
    {
    }
}
