namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_SingleStoreRight : BLL_OB<MD_SingleStoreRight, DAL_SingleStoreRight>
    {
    }
}
