using OBModel;

namespace OBDAL
{
    public class DAL_BookDealerHistory : DAL_OB<MD_BookDealerHistory>
    {
        /// <summary>Each book's dealer (OB_BookDealer) into the history where the history lacks that book and dealer; ImportNum: the rows added.</summary>
        public void ImportHistory(out int ImportNum)
        {
            ImportNum = DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_BookDealerHistory (BookID, DealerID, ImportTime)
                SELECT d.BookID, d.DealerID, d.ImportTime FROM OB_BookDealer d
                WHERE NOT EXISTS (SELECT 1 FROM OB_BookDealerHistory h WHERE h.BookID = d.BookID AND h.DealerID = d.DealerID)", null);
        }
    }
}
