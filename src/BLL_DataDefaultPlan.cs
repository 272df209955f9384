namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataDefaultPlan : BLL_OB<MD_DataDefaultPlan, DAL_DataDefaultPlan>
    {
    }
}
