using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>省内总部码洋比: the market marks (SYS_MarketMark) of the sale dates, each the name of a value column.</summary>
    public class DAL_InsideQueryOnlyProv : DAL_OB<MD_InsideQueryOnlyProv>
    {
        public override DataTable GetDataTable(MD_InsideQueryOnlyProv md)
        {
            switch (md.CmdType)
            {
                case 1: // the marks of the date
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(*) AS Cnt FROM SYS_MarketMark WHERE SaleDate = @SaleDate", md);
                case 2: // the mark columns expected
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(DISTINCT MarkName) AS Cnt FROM SYS_MarketMark", md);
                case 3: // the mark columns the table has
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(DISTINCT MarkName) AS Cnt FROM SYS_MarketMark WHERE MarkName IN (SELECT name FROM pragma_table_info(@strTableName))", md);
            }
            return base.GetDataTable(md);
        }
    }
}
