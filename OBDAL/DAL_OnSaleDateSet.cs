using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_OnSaleDateSet : DAL_OB<MD_OnSaleDateSet>
    {
        /// <summary>The weeks of the month (all where none is given), of the week where one is given, with the month's date.</summary>
        public override DataTable GetDataTable(MD_OnSaleDateSet md)
        {
            return DAL_GlbVar.GetDataTable(@"SELECT w.SaleDateMonth, w.Week, w.SaleDateBegin, w.SaleDateEnd, m.SaleDate FROM OnSale_Week w
                LEFT JOIN OnSale_Month m ON m.SaleDateMonth = w.SaleDateMonth
                WHERE (IFNULL(@Month, '') = '' OR w.SaleDateMonth = @Month) AND (@Week = 0 OR w.Week = @Week) ORDER BY w.SaleDateMonth, w.Week", md);
        }

        /// <summary>The date of a yyyyMMdd parameter.</summary>
        private static string Day(string param)
        {
            return "date(substr(" + param + ", 1, 4) || '-' || substr(" + param + ", 5, 2) || '-' || substr(" + param + ", 7, 2))";
        }

        public override object Scalar(MD_OnSaleDateSet md)
        {
            switch (md.CmdType)
            {
                case 1: // the month is set
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OnSale_Month WHERE SaleDateMonth = @SaleDateMonth", md);
                case 2: // the week of the month is set
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OnSale_Week WHERE SaleDateMonth = @SaleDateMonth AND Week = @Week", md);
                case 3: // a week overlaps the period
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OnSale_Week WHERE SaleDateBegin <= @SaleDateEnd AND SaleDateEnd >= @SaleDateBegin LIMIT 1", md);
                case 4: // the month is set, or the date is a month's
                    return DAL_GlbVar.Scalar("SELECT 1 FROM OnSale_Month WHERE SaleDateMonth = @SaleDateMonth OR SaleDate = @SaleDateBegin LIMIT 1", md);
                case 5: // the month's date
                    return DAL_GlbVar.Scalar("SELECT SaleDate FROM OnSale_Month WHERE SaleDateMonth = @SaleDateMonth", md);
                case 6: // the weeks (7 days each, the last one begun) of the period
                    return DAL_GlbVar.Scalar("SELECT CAST((julianday(" + Day("@SaleDateEnd") + ") - julianday(" + Day("@SaleDateBegin") + ")) / 7 AS INT) + 1", md);
            }
            return base.Scalar(md);
        }
    }
}
