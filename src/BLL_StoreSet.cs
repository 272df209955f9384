namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreSet : BLL_OB<MD_StoreSet, DAL_StoreSet>
    {
    }
}
