namespace PELTEZO
{
    using OBModel;
    using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_PreFileErrorInfo : BLL_OB<MD_PreFileErrorInfo, DAL_PreFileErrorInfo>
    {
    }
}
