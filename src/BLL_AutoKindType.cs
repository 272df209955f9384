namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_AutoKindType : BLL_OB<MD_AutoKindType, DAL_AutoKindType>
    {
    }
}
