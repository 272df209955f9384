using OBModel._03BookStoreCooperation.DataReceiveControl.DataUrgeQry;

namespace OBDAL._03BookStoreCooperation.DataReceiveControl.DataUrgeQry
{
    /// <summary>自动提交数据控制表: one row a sale date with its stop-scan flag and whether its scan is closed.</summary>
    public class DAL_AutoSubmitControl : DAL_OB<MD_AutoSubmitControl>
    {
        public override object Scalar(MD_AutoSubmitControl md)
        {
            switch (md.CmdType)
            {
                case 8: // the stop-scan flag of the sale date
                    return DAL_GlbVar.Scalar("SELECT StopScan FROM AutoSubmitControl WHERE SaleDate = @SaleDate", md);
                case 9: // how many sale dates carry a stop-scan flag
                    return DAL_GlbVar.Scalar("SELECT COUNT(*) FROM AutoSubmitControl WHERE StopScan <> 0", md);
                case 10: // the scan of the sale date is closed
                    return DAL_GlbVar.Scalar(@"INSERT OR IGNORE INTO AutoSubmitControl (SaleDate, StopScan, IsClose) VALUES (@SaleDate, 0, 0);
                        UPDATE AutoSubmitControl SET IsClose = 1 WHERE SaleDate = @SaleDate; SELECT changes();", md);
            }
            return base.Scalar(md);
        }
    }
}
