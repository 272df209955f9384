/*
 * Each override switches on md.CmdType, runs SQL through DAL_GlbVar for the codes it knows and
 * passes any other code to the DAL_OB base. Formulas are read in three steps: first the field and
 * logic sign lists (INIT), then a formula type's top-level and child formulas (QUERYONE), then one
 * formula's node rows (OTHERS). The book-side codes read a book's marks or detail, write its kind
 * or the service kind, write one mark or replace the whole mark set, and drop the book from the
 * marking queue. Nothing is kept between calls, and every statement takes its parameters from md
 * or from an anonymous object.
 */
using System.Data;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.KindAutomaiton;

namespace OBDAL._01DataTecDtp.BookBaseInfo.KindAutomation
{
    /// <summary>
    /// Formulas (Sys_KindFormula, their node trees in Sys_KindFormulaNode, the field and logic signs),
    /// the automatic kind of a book (OB_BookInfo.Kind, OB_BookAutoKind) and its automatic marks
    /// (OB_BookAutoMark, queued in Sys_AutoBookMarkBuffer).
    /// </summary>
    public class DAL_KindAutomation : DAL_OB<MD_KindAutomation>
    {
        public override DataSet GetDataSet(MD_KindAutomation md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.INIT: // [0] 字段, [1] 逻辑
                    // Both statements run in one call, so the DataSet's first table holds the
                    // fields and its second the logic signs, and rowid order keeps each list in
                    // insertion order.
                    return DAL_GlbVar.GetDataSet(@"SELECT Field_Cn, Sign FROM Sys_KindFormulaField ORDER BY rowid;
                        SELECT Description, Sign FROM Sys_KindFormulaLogic ORDER BY rowid", null);
                case (int)XX_CmdType.QUERYONE: // [0] 一级公式, [1] 二级公式 (types 0 and 2); the first match wins
                    // IFNULL treats a null ParentKind and an empty one alike, so both count as
                    // top-level, and ordering by SortID then ID fixes the order among equal sort
                    // numbers.
                    string sql = @"SELECT ID, Kind, SortID AS sortID FROM Sys_KindFormula
                        WHERE FormulaType = @FormulaType AND IFNULL(ParentKind, '') = '' ORDER BY SortID, ID";
                    // For any other formula type the DataSet holds only the top-level table.
                    if (md.FormulaType == 0 || md.FormulaType == 2)
                        sql += @"; SELECT ID, Kind, SortID AS sortID, ParentKind FROM Sys_KindFormula
                        WHERE FormulaType = @FormulaType AND IFNULL(ParentKind, '') <> '' ORDER BY SortID, ID";
                    return DAL_GlbVar.GetDataSet(sql, md);
            }
            return base.GetDataSet(md);
        }

        public override DataTable GetDataTable(MD_KindAutomation md)
        {
            switch (md.CmdType)
            {
                case (int)XX_CmdType.OTHERS: // the formula's nodes, root first
                    return DAL_GlbVar.GetDataTable(@"SELECT NodeID, ParentNodeID, IsAnd, Formula FROM Sys_KindFormulaNode
                        WHERE FormulaID = @FormulaID ORDER BY NodeID", md);
                case 19: // the book's marks
                    return DAL_GlbVar.GetDataTable("SELECT MarkCode FROM OB_BookAutoMark WHERE BookID = @BookID", md);
                case 21: // the book's detail for the prediction service
                    return DAL_GlbVar.GetDataTable(@"SELECT ISBN, Title, SeriesTitle, ThemeWord, Abstract, PublishName, Recommendation,
                        KindSale, Catalogue, BookEditor, Writer, ReaderGroup FROM OB_BookInfo WHERE BookID = @BookID", md);
            }
            return base.GetDataTable(md);
        }

        public override int Update(MD_KindAutomation md)
        {
            switch (md.CmdType)
            {
                case 7: // the automatic kind of the book
                    // Two statements run in one call: the kind goes onto the book, and the formula
                    // IDs go into OB_BookAutoKind, which updates the row already there for that
                    // BookID.
                    return DAL_GlbVar.ExecuteNonQuery(@"UPDATE OB_BookInfo SET Kind = @Kind WHERE BookID = @BookID;
                        INSERT INTO OB_BookAutoKind (BookID, FormulaID1, FormulaID2, AutoKindTypeID) VALUES (@BookID, @FormulaID1, @FormulaID2, @AutoKindTypeID)
                        ON CONFLICT (BookID) DO UPDATE SET FormulaID1 = excluded.FormulaID1, FormulaID2 = excluded.FormulaID2, AutoKindTypeID = excluded.AutoKindTypeID", md);
                case 16: // one mark of the book
                    // Where a unique key conflicts, OR REPLACE deletes the old row and writes this
                    // one, so a mark already on the book takes the new formula IDs.
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT OR REPLACE INTO OB_BookAutoMark (BookID, MarkCode, FormulaID1, FormulaID2)
                        VALUES (@BookID, @MarkCode, @FormulaID1, @FormulaID2)", md);
                case 22: // the kind the prediction service gave
                    // On an existing row only ServiceKind changes, so the formula IDs written by
                    // command 7 stay.
                    return DAL_GlbVar.ExecuteNonQuery(@"INSERT INTO OB_BookAutoKind (BookID, ServiceKind) VALUES (@BookID, @Kind)
                        ON CONFLICT (BookID) DO UPDATE SET ServiceKind = excluded.ServiceKind", md);
            }
            return base.Update(md);
        }

        public override int Insert(MD_KindAutomation md)
        {
            switch (md.CmdType)
            {
                case 20: // the book's whole mark set
                    int count = 0;
                    // All marks are cleared first, so the book ends with only the codes in
                    // MarkCodes, and an empty list leaves it with no marks and returns 0.
                    DAL_GlbVar.ExecuteNonQuery("DELETE FROM OB_BookAutoMark WHERE BookID = @BookID", md);
                    foreach (string markCode in md.MarkCodes)
                        count += DAL_GlbVar.ExecuteNonQuery("INSERT OR IGNORE INTO OB_BookAutoMark (BookID, MarkCode) VALUES (@BookID, @markCode)",
                            new { md.BookID, markCode });
                    return count;
            }
            return base.Insert(md);
        }

        public override int Delete(MD_KindAutomation md)
        {
            switch (md.CmdType)
            {
                case 18: // the book's entry in the marking queue
                    return DAL_GlbVar.ExecuteNonQuery("DELETE FROM Sys_AutoBookMarkBuffer WHERE BookID = @BookID", md);
            }
            return base.Delete(md);
        }
    }
}
