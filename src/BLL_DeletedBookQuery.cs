namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DeletedBookQuery : BLL_OB<MD_DeletedBookQuery, DAL_DeletedBookQuery>
    {
    }
}
