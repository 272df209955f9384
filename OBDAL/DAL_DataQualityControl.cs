using OBModel;

namespace OBDAL
{
    public class DAL_DataQualityControl : DAL_OB<MD_DataQualityControl>
    {
        public override object Scalar(MD_DataQualityControl md)
        {
            switch (md.CmdType)
            {
                case 10: // the status of the data station's stock-data task (520: input error)
                    return DAL_GlbVar.Scalar("SELECT StatusID FROM CS_SalesRoomGroup WHERE sysId = @SysID AND SysDataType = 2", md);
                case 11: // the status of the data station's sales-data task
                    return DAL_GlbVar.Scalar("SELECT StatusID FROM CS_SalesRoomGroup WHERE sysId = @SysID AND SysDataType <> 2", md);
            }
            return base.Scalar(md);
        }
    }
}
