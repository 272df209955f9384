/*
 * Reads the sub-marks of a parent mark, and links marks to books, authors or productions by
 * pairing each ID in XXID with each ID in MarkID, one insert per pair. The return value is the
 * total number of new links, and PrizeCnt has an entry only for a target that gained a prize mark.
 */
using System;
using System.Collections.Generic;
using System.Data;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Production;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Production
{
    /// <summary>Marks of books, authors and productions (OB_BookMark, OB_AuthorMark, OB_ProductionMark).</summary>
    public class DAL_BookAuthorMark : DAL_OB<MD_BookAuthorMark>
    {
        public override DataTable GetDataTable(MD_BookAuthorMark md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.QUERYBYSUPMARKID:
                    return DAL_GlbFunc.GetSubMarkInfo(Convert.ToInt32(md.SupMarkID));
            }
            return base.GetDataTable(md);
        }

        /// <summary>INSERT: every mark to every target; fills InsCnt and PrizeCnt per target.</summary>
        public override int Update(MD_BookAuthorMark md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.INSERT:
                    // Any MarkOf other than 图书 or 作者 goes to OB_ProductionMark, and the insert
                    // below appends MarkID to close the column list.
                    string table = md.MarkOf == MarkOf.图书 ? "OB_BookMark (BookID" : md.MarkOf == MarkOf.作者 ? "OB_AuthorMark (AuthorID" : "OB_ProductionMark (ProductionID";
                    md.InsCnt = new Dictionary<string, int>();
                    md.PrizeCnt = new Dictionary<string, int>();
                    int total = 0;
                    foreach (string target in Split(md.XXID))
                    {
                        int count = 0, prize = 0;
                        foreach (string mark in Split(md.MarkID))
                        {
                            // A pair that is already present is ignored and skipped, so neither
                            // count includes it; for example, XXID "5,6" and MarkID "10,11" with
                            // 5–10 already stored give InsCnt {5:1, 6:2} and return 3.
                            if (DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO " + table + ", MarkID) VALUES (@target, @mark)", new { target, mark }) == 0)
                                continue;
                            count++;
                            // A mark missing from Sys_MarkInfo yields null, which is read as 0, so
                            // it does not count as a prize.
                            if (Convert.ToInt32(DAL_GlbVar.Scalar("SELECT IsPrize FROM Sys_MarkInfo WHERE MarkID = @mark", new { mark }) ?? 0) == 1)
                                prize++;
                        }
                        md.InsCnt[target] = count;
                        if (prize > 0)
                            md.PrizeCnt[target] = prize;
                        total += count;
                    }
                    return total;
            }
            return base.Update(md);
        }

        private static IEnumerable<string> Split(string ids)
        {
            // A null string gives no IDs, and entries are trimmed with empty ones dropped, so "
            // 1,,2 " yields "1" and "2".
            foreach (string id in (ids ?? "").Split(','))
                if (id.Trim() != "")
                    yield return id.Trim();
        }
    }
}
