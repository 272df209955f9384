/*
 * Hands the true-ID check to a new DAL_KindDetect on each call; other operations are DAL_OB
 * defaults on table OneISBNMultiPriceUC.
 */
using OBDAL._01DataTecDtp.BookBaseInfo.KindDetect;
using OBModel;

namespace OBDAL
{
    public class DAL_OneISBNMultiPriceUC : DAL_OB<MD_OneISBNMultiPriceUC>
    {
        /// <summary>The true-ID check of DAL_KindDetect (OB_BookBadID).</summary>
        public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
        {
            return new DAL_KindDetect().CheckTrueIDIsValid(bookid, trueid, out ret);
        }
    }
}
