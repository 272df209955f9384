using System.Collections.Generic;
using System.Data;
using OBModel._01DataTecDtp.BookBaseInfo.KindDetect;

namespace OBDAL._01DataTecDtp.BookBaseInfo.KindDetect
{
    /// <summary>True-ID checks: a bad (duplicate) book ID is pinned to its true ID in OB_BookBadID.</summary>
    public class DAL_KindDetect : DAL_OB<MD_KindDetect>
    {
        /// <summary>The true ID given for the book is valid when it is another book that exists and is not itself a bad ID.</summary>
        public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
        {
            ret = "";
            if (trueid == bookid)
                ret = "真实ID不能是当前图书ID";
            else if (DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookInfo WHERE BookID = @trueid", new { trueid }) == null)
                ret = "真实ID不存在";
            else if (DAL_GlbVar.Scalar("SELECT 1 FROM OB_BookBadID WHERE BadID = @trueid", new { trueid }) != null)
                ret = "真实ID已是错误ID";
            return ret == "";
        }

        /// <summary>Whether the book is the true ID of some bad IDs; ret names them.</summary>
        public bool CurBookIdIsTrueID(int bookid, out string ret)
        {
            List<string> badIds = new List<string>();
            foreach (DataRow row in DAL_GlbVar.GetDataTable("SELECT BadID FROM OB_BookBadID WHERE TrueID = @bookid ORDER BY BadID", new { bookid }).Rows)
                badIds.Add(row["BadID"].ToString());
            ret = badIds.Count == 0 ? "" : "当前图书ID是错误ID " + string.Join(",", badIds) + " 的真实ID";
            return badIds.Count > 0;
        }
    }
}
