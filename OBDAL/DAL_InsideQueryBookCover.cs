using System.Data;
using OBModel;

namespace OBDAL
{
    /// <summary>合并品种覆盖表数据: the bookstore coverage (OB_BookCover) of a result table's books and sale dates.</summary>
    public class DAL_InsideQueryBookCover : DAL_OB<MD_InsideQueryBookCover>
    {
        public override DataTable GetDataTable(MD_InsideQueryBookCover md)
        {
            string table = DAL_InsideQryCommon.Ident(md.strTableName);
            switch (md.CmdType)
            {
                case 1: // coverage rows of the table's books on the date SaleDate
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(*) AS Cnt FROM OB_BookCover WHERE SaleDate = @SaleDate AND OneBookID IN (SELECT [品种ID] FROM " + table + ")", md);
                case 2: // the table's sale dates
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(DISTINCT [销售日期]) AS Cnt FROM " + table, md);
                case 3: // the table's sale dates that have coverage rows
                    return DAL_GlbVar.GetDataTable("SELECT COUNT(DISTINCT [销售日期]) AS Cnt FROM " + table + " WHERE [销售日期] IN (SELECT SaleDate FROM OB_BookCover)", md);
            }
            return base.GetDataTable(md);
        }
    }
}
