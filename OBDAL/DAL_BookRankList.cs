/*
 * Serves rank-list data through DAL_OB, answers command type 6 with the sub-marks of SupMarkID,
 * and hands both true-ID checks to a fresh DAL_KindDetect on each call.
 */
using System.Data;
using OBDAL._01DataTecDtp.BookBaseInfo.KindDetect;
using OBModel;

namespace OBDAL
{
    public class DAL_BookRankList : DAL_OB<MD_BookRankList>
    {
        public override DataTable GetDataTable(MD_BookRankList md)
        {
            switch (md.CmdType)
            {
                case 6: // the marks under the mark
                    return DAL_GlbFunc.GetSubMarkInfo(md.SupMarkID);
            }
            // Every other command type takes the base query.
            return base.GetDataTable(md);
        }

        /// <summary>The true-ID checks of DAL_KindDetect (OB_BookBadID).</summary>
        public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
        {
            return new DAL_KindDetect().CheckTrueIDIsValid(bookid, trueid, out ret);
        }

        /// <summary>
        /// As with CheckTrueIDIsValid, the result and the message in ret both come from
        /// DAL_KindDetect.
        /// </summary>
        public bool CurBookIdIsTrueID(int bookid, out string ret)
        {
            return new DAL_KindDetect().CurBookIdIsTrueID(bookid, out ret);
        }
    }
}
