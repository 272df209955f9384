namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_ErrorSubmit : BLL_OB<MD_ErrorSubmit, DAL_ErrorSubmit>
    {
    }
}
