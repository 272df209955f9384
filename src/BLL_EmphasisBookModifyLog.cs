namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_EmphasisBookModifyLog : BLL_OB<MD_EmphasisBookModifyLog, DAL_EmphasisBookModifyLog>
    {
    }
}
