using System.Data;
using OBModel._02DataStandard.SubjectKind;

namespace OBDAL._02DataStandard.SubjectKind
{
    public class DAL_ProjectBookKindInfo : DAL_OB<MD_ProjectBookKindInfo>
    {
        public override DataTable GetDataTable(MD_ProjectBookKindInfo md)
        {
            switch (md.CmdType)
            {
                case 2: // the project's books without a kind
                    return DAL_GlbVar.GetDataTable("SELECT BookID FROM ProjectBookKindInfo WHERE IFNULL(ProKindID, '') = '' ORDER BY BookID", md);
                case 3: // the keyword rules, the first in priority first
                    return DAL_GlbVar.GetDataTable("SELECT Keyword, ContainType, KindID FROM ProjectKindMapInfo ORDER BY Priority, rowid", md);
                case 4: // the titles of the book
                    return DAL_GlbVar.GetDataTable("SELECT Title, SeriesTitle FROM OB_BookInfo WHERE BookID = @BookID", md);
                case 5: // the project's kinds
                    return DAL_GlbVar.GetDataTable("SELECT KindID, KindName FROM ProjectKindInfo", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_ProjectBookKindInfo md)
        {
            switch (md.CmdType)
            {
                case 1: // the kind a rule found
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE ProjectBookKindInfo SET ProKindID = @ProKindID WHERE BookID = @BookID", md);
                case 2: // the kind a file gives: the book joins the project where it is not in it
                    return DAL_GlbVar.ExecuteNonQuery("INSERT OR REPLACE INTO ProjectBookKindInfo (BookID, ProKindID) VALUES (@BookID, @ProKindID)", md);
            }
            return base.Update(md);
        }
    }
}
