namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookInfoUserCount : BLL_OB<MD_BookInfoUserCount, DAL_BookInfoUserCount>
    {
    }
}
