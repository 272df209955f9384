namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreKindMapping : BLL_OB<MD_StoreKindMapping, DAL_StoreKindMapping>
    {
    }
}
