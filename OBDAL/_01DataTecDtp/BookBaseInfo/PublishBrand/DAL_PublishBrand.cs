using System.Data;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.PublishBrand;

namespace OBDAL._01DataTecDtp.BookBaseInfo.PublishBrand
{
    /// <summary>Publish brands (OB_PublishBrand) and the brand of a book (OB_BookInfo.BrandID).</summary>
    public class DAL_PublishBrand : DAL_OB<MD_PublishBrand>
    {
        public override DataTable GetDataTable(MD_PublishBrand md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.QUERY: // all brands
                    return DAL_GlbVar.GetDataTable("SELECT BrandID, BrandName FROM OB_PublishBrand ORDER BY BrandID", null);
                case (int)XX_CmdType.QUERYONE: // the book of this ISBN and price, BrandID 0 where it has none
                    return DAL_GlbVar.GetDataTable(@"SELECT b.Title, IFNULL(b.BrandID, 0) AS BrandID, IFNULL(p.BrandName, '') AS BrandName
                        FROM OB_BookInfo b LEFT JOIN OB_PublishBrand p ON p.BrandID = b.BrandID WHERE b.ISBN = @ISBN AND b.Price = @Price", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_PublishBrand md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.UPDATETEST: // the brand of the book of this ISBN and price
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET BrandID = @BrandID WHERE ISBN = @ISBN AND Price = @Price", md);
            }
            return base.Update(md);
        }
    }
}
