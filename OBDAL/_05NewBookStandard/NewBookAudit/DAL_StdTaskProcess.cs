using System.Data;
using OBModel._05NewBookStandard.NewBookAudit;

namespace OBDAL._05NewBookStandard.NewBookAudit
{
    public class DAL_StdTaskProcess : DAL_OB<MD_StdTaskProcess>
    {
        public override int Update(MD_StdTaskProcess md)
        {
            switch (md.CmdType)
            {
                case 15: // a proposal written back: the book's column FieldName takes the literal NewValue
                    return DAL_GlbVar.ExecuteNonQuery("UPDATE OB_BookInfo SET " + md.FieldName + " = " + md.NewValue + " WHERE BookID = @bookId", md);
            }
            return base.Update(md);
        }

        public override DataSet GetDataSet(MD_StdTaskProcess md)
        {
            switch (md.CmdType)
            {
                case 16: // the audit's tables: the kinds exempt from the word-count, page and book-size rules; the pages per sheet of each book size
                    return DAL_GlbVar.GetDataSet(@"SELECT Kind FROM Std_QuestionExemptKind WHERE ExemptType = 1;
                        SELECT Kind FROM Std_QuestionExemptKind WHERE ExemptType = 2;
                        SELECT Kind FROM Std_QuestionExemptKind WHERE ExemptType = 3;
                        SELECT bookSizeID AS BookSizeID, BookSizeValue FROM BaseInfo_BookSize", md);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_StdTaskProcess md)
        {
            switch (md.CmdType)
            {
                case 17: // the question list
                    return DAL_GlbVar.GetDataTable("SELECT QuestionID, QuestionName, GroupID, CanFeedback, AutoFeedback FROM Std_BookQuestion ORDER BY QuestionID", md);
            }
            return base.GetDataTable(md);
        }
    }
}
