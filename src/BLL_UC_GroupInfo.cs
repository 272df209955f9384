namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_UC_GroupInfo : BLL_OB<MD_UC_GroupInfo, DAL_UC_GroupInfo>
    {
    }
}
