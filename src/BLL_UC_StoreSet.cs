namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_UC_StoreSet : BLL_OB<MD_UC_StoreSet, DAL_UC_StoreSet>
    {
    }
}
