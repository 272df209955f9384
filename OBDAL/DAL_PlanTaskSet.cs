using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_PlanTaskSet : DAL_OB<MD_PlanTaskSet>
    {
        public override DataTable GetDataTable(MD_PlanTaskSet md)
        {
            switch (md.CmdType)
            {
                case 3: // a row where the date has no on-sale (stock) plan yet
                    return DAL_GlbVar.GetDataTable("SELECT @saleDate AS SaleDate WHERE NOT EXISTS (SELECT 1 FROM DataUrge_Plan WHERE SaleDate = @saleDate AND SysDataType = 2)", md);
                case 4: // the sales rooms put off on the date
                    return DAL_GlbVar.GetDataTable("SELECT SalesRoomID FROM OnSale_DelayPlan WHERE SaleDate = @saleDate ORDER BY SalesRoomID", md);
                case 5: // the sales rooms that submitted sales data of the date and no on-sale (stock) data
                    return DAL_GlbVar.GetDataTable(@"SELECT DISTINCT r.SalesRoomID FROM DataUrge_TaskRoom r JOIN DataUrge_Task t ON t.sysId = r.sysId
                        WHERE t.SaleDate = @saleDate AND t.SysDataType <> 2 AND NOT EXISTS (SELECT 1 FROM DataUrge_TaskRoom r2 JOIN DataUrge_Task t2 ON t2.sysId = r2.sysId
                            WHERE r2.SalesRoomID = r.SalesRoomID AND t2.SaleDate = t.SaleDate AND t2.SysDataType = 2) ORDER BY r.SalesRoomID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_PlanTaskSet md)
        {
            switch (md.CmdType)
            {
                case 3: // a delay plan for each sales room of the list not put off yet; the rows added
                    int count = 0;
                    foreach (string id in md.delaySalesRoomID.Split(','))
                        count += DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO OnSale_DelayPlan (SaleDate, SalesRoomID) VALUES (@saleDate, @id)", new { md.saleDate, id });
                    return count;
            }
            return base.Insert(md);
        }
    }
}
