/*
 * Hands both true-ID checks to a new DAL_KindDetect on each call and returns its result and ret;
 * all other operations are DAL_OB defaults on table OneISBNMultiPriceModify.
 */
using OBDAL._01DataTecDtp.BookBaseInfo.KindDetect;
using OBModel;

namespace OBDAL
{
    public class DAL_OneISBNMultiPriceModify : DAL_OB<MD_OneISBNMultiPriceModify>
    {
        /// <summary>The true-ID checks of DAL_KindDetect (OB_BookBadID).</summary>
        public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
        {
            return new DAL_KindDetect().CheckTrueIDIsValid(bookid, trueid, out ret);
        }

        public bool CurBookIdIsTrueID(int bookid, out string ret)
        {
            return new DAL_KindDetect().CurBookIdIsTrueID(bookid, out ret);
        }
    }
}
