/*
 * Answers mark queries by command type: the whole Sys_MarkInfo tree, the children of one mark
 * through DAL_GlbFunc.GetSubMarkInfo, or whether any book, author or production uses a mark. Any
 * other command type falls through to the DAL_OB base.
 */
using System.Data;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat;

namespace OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat
{
    /// <summary>The mark tree, Sys_MarkInfo, and the marks' use on books, authors and productions.</summary>
    public class DAL_MarkBaseInfo : DAL_OB<MD_MarkBaseInfo>
    {
        public override DataTable GetDataTable(MD_MarkBaseInfo md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.QUERYALL:
                    return DAL_GlbVar.GetDataTable("SELECT MarkID, MarkName, SupMarkID, Levels FROM Sys_MarkInfo ORDER BY MarkID", null);
                case (int)XX_CmdType.QUERY: // the child marks, MarkID first
                    // A null SupMarkID is passed as 0.
                    return DAL_GlbFunc.GetSubMarkInfo(md.SupMarkID ?? 0);
            }
            return base.GetDataTable(md);
        }

        public override object Scalar(MD_MarkBaseInfo md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.CHECKREF: // non-null where the mark is in use
                    // LIMIT 1 binds to the whole UNION ALL, so at most one row comes back,
                    // whichever of the three tables holds the mark.
                    return DAL_GlbVar.Scalar(@"SELECT 1 FROM OB_BookMark WHERE MarkID = @MarkID
                        UNION ALL SELECT 1 FROM OB_AuthorMark WHERE MarkID = @MarkID
                        UNION ALL SELECT 1 FROM OB_ProductionMark WHERE MarkID = @MarkID LIMIT 1", md);
            }
            return base.Scalar(md);
        }
    }
}
