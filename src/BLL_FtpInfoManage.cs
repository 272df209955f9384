namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_FtpInfoManage : BLL_OB<MD_FtpInfoManage, DAL_FtpInfoManage>
    {
    }
}
