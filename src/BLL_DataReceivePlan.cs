namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataReceivePlan : BLL_OB<MD_DataReceivePlan, DAL_DataReceivePlan>
    {
    }
}
