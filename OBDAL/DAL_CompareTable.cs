using System.Data;
using OBModel;

namespace OBDAL
{
    public class DAL_CompareTable : DAL_OB<MD_CompareTable>
    {
        public override DataTable GetDataTable(MD_CompareTable md)
        {
            switch (md.CmdType)
            {
                case 1: // the kinds
                    return DAL_GlbVar.GetDataTable("SELECT Kind AS KindID, KindVoidName AS KindName FROM BaseInfo_OBKindInfo ORDER BY Kind", md);
                case 2: // the comparison tables, by each value given (part of the comment)
                    return DAL_GlbVar.GetDataTable(@"SELECT ContrastID, EndDate, KindID, Comment FROM Contrast_Main
                        WHERE (IFNULL(@ContrastID, '') = '' OR ContrastID = @ContrastID) AND (IFNULL(@EndDate, '') = '' OR EndDate = @EndDate)
                        AND (IFNULL(@KindID, '') = '' OR KindID = @KindID) AND (IFNULL(@Comment, '') = '' OR Comment LIKE '%' || @Comment || '%') ORDER BY ContrastID", md);
                case 3: // the last sale date built, 0 where none
                    return DAL_GlbVar.GetDataTable("SELECT IFNULL(MAX(SaleDate), 0) FROM Contrast_SaleInfo WHERE ContrastID = @ContrastID", md);
                case 4: // the date to build: the given one at the first build, else the last sales date after the one built (0: none)
                    return DAL_GlbVar.GetDataTable(@"SELECT CASE WHEN @blFirstBuild THEN @IntSaleDate
                        ELSE IFNULL((SELECT MAX(SaleDate) FROM OB_SaleData WHERE SaleDate > @IntSaleDate), 0) END", md);
            }
            return base.GetDataTable(md);
        }

        public override int Insert(MD_CompareTable md)
        {
            switch (md.CmdType)
            {
                case 1: // the sales of the date: at the first build of the top-N books of the kind, later of the books chosen then; ranked by those sales
                    string books = md.blFirstBuild
                        ? @"(SELECT s.BookID FROM OB_SaleData s JOIN OB_BookInfo b ON b.BookID = s.BookID WHERE s.SaleDate = @IntSaleDate AND b.Kind LIKE @KindID || '%'
                            GROUP BY s.BookID ORDER BY SUM(s.SaleNum) DESC, s.BookID LIMIT @TopN)"
                        : "(SELECT DISTINCT BookID FROM Contrast_SaleInfo WHERE ContrastID = @ContrastID)";
                    return DAL_GlbVar.ExecuteNonQuery(@"DELETE FROM Contrast_SaleInfo WHERE ContrastID = @ContrastID AND SaleDate = @IntSaleDate;
                        INSERT INTO Contrast_SaleInfo (ContrastID, SaleDate, RankNo, BookID, SaleNum)
                        SELECT @ContrastID, @IntSaleDate, ROW_NUMBER() OVER (ORDER BY IFNULL(SUM(s.SaleNum), 0) DESC, c.BookID), c.BookID, IFNULL(SUM(s.SaleNum), 0)
                        FROM " + books + @" c LEFT JOIN OB_SaleData s ON s.BookID = c.BookID AND s.SaleDate = @IntSaleDate GROUP BY c.BookID", md);
            }
            return base.Insert(md);
        }
    }
}
