namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookStoreInfo : BLL_OB<MD_BookStoreInfo, DAL_BookStoreInfo>
    {
    }
}
