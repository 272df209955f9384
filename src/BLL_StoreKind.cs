namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_StoreKind : BLL_OB<MD_StoreKind, DAL_StoreKind>
    {
    }
}
