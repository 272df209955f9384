namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_DataProcessTaskSet : BLL_OB<MD_DataProcessTaskSet, DAL_DataProcessTaskSet>
    {
    }
}
