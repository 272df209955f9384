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
                case 3: // a row where the date has no on-sale plan yet
                    return DAL_GlbVar.GetDataTable("SELECT @saleDate AS SaleDate WHERE NOT EXISTS (SELECT 1 FROM OnSale_Plan WHERE SaleDate = @saleDate)", md);
                case 4: // the sales rooms put off on the date
                    return DAL_GlbVar.GetDataTable("SELECT SalesRoomID FROM OnSale_DelayPlan WHERE SaleDate = @saleDate ORDER BY SalesRoomID", md);
                case 5: // the sales rooms with a sales task of the date and no on-sale data
                    return DAL_GlbVar.GetDataTable(@"SELECT DISTINCT t.SalesRoomID FROM PreImport_Task t WHERE t.SaleDate = @saleDate
                        AND NOT EXISTS (SELECT 1 FROM OnSale_Task o WHERE o.SalesRoomID = t.SalesRoomID AND o.SaleDate = t.SaleDate) ORDER BY t.SalesRoomID", md);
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
