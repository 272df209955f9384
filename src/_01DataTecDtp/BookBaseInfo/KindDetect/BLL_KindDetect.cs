/*
 * Forwards two book-ID checks to its own DAL_KindDetect instance, returning the DAL's verdict and
 * passing its message back through ret.
 */
using OBModel._01DataTecDtp.BookBaseInfo.KindDetect;
using OBDAL._01DataTecDtp.BookBaseInfo.KindDetect;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindDetect
{
    //【KindDetect】
    public class BLL_KindDetect : BLL_OB<MD_KindDetect, DAL_KindDetect>
    {
        /// <summary>
        /// Used only by the two forwarding methods below.
        /// </summary>
        DAL_KindDetect Dal = new DAL_KindDetect();

        /// <summary>
        /// 错误ID是否有效（即错误ID是否在book和badid表中存在）
        /// </summary>
        /// <param name="bookid"></param>
        /// <param name="trueid"></param>
        /// <param name="ret"></param>
        /// <returns></returns>
        public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
        {
            return Dal.CheckTrueIDIsValid(bookid, trueid, out ret);
        }

        public bool CurBookIdIsTrueID(int bookid, out string ret)
        {
            return Dal.CurBookIdIsTrueID(bookid, out ret);
        }
    }
}
