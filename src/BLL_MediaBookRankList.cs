namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_MediaBookRankList : BLL_OB<MD_MediaBookRankList, DAL_MediaBookRankList>
    {
    }
}
