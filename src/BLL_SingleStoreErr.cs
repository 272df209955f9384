namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_SingleStoreErr : BLL_OB<MD_SingleStoreErr, DAL_SingleStoreErr>
    {
    }
}
