namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_PreImportResult : BLL_OB<MD_PreImportResult, DAL_PreImportResult>
    {
    }
}
