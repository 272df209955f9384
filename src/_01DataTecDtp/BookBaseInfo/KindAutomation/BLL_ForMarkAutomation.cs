/*
 * Assigns mark codes to books from two levels of FormulaType 2 formulas and can store them. Each
 * first-level match expands into all of its matching second-level formulas or, if none match, into
 * a single code made of the parent kind plus "000". The DataTable overload copies each row onto
 * one reused DrateTor and runs the single-book path. When updateMark is set, a no-match calls
 * deleteBuffer (CmdType 18), and a match goes through UpdateBookMark, which also calls
 * deleteBuffer at the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    /// <summary>
    /// 分类审核——自动加标类
    /// </summary>
    public class BLL_ForMarkAutomation : BLL_AutoKindBase
    {
        public BLL_ForMarkAutomation()
        {
            MD.FormulaType = 2;
        }

        public bool TryAutoMarkBook(DrateTor book, bool updateMark)
        {
            // The list is discarded; callers of this overload only get the yes/no answer.
            List<AutoKindResult> results = new List<AutoKindResult>();
            return TryAutoMarkBook(book, updateMark, out results);
        }

        /// <summary>
        /// One DrateTor instance is reused for every row, so a field that is not reset here keeps
        /// the value from the previous row.
        /// </summary>
        public void TryAutoMarkBook(DataTable table, bool updateMark)
        {
            if (table.Rows.Count < 1)
                return;

            DrateTor book = new DrateTor();
            foreach (DataRow dR in table.Rows)
            {
                // BookID must be present and convertible, since a DBNull here throws; the text
                // columns go through convertToString instead.
                book.BookID = Convert.ToInt32(dR["BookID"]);
                book.Title = convertToString(dR["Title"]);
                book.SeriesTitle = convertToString(dR["SeriesTitle"]);
                book.CIP = convertToString(dR["CIP"]);
                book.Author = convertToString(dR["Author"]);
                book.KindSale = convertToString(dR["KindSale"]);
                book.AuthorIntroduction = convertToString(dR["AuthorIntroduction"]);
                book.Recommendation = convertToString(dR["Recommendation"]);
                book.Chapter = convertToString(dR["Chapter"]);
                book.ReaderGroup = convertToString(dR["ReaderGroup"]);
                book.JDKind = convertToString(dR["JDKind"]);
                book.DDKind = convertToString(dR["DDKind"]);
                book.ThemeWord = convertToString(dR["ThemeWord"]);
                book.Abstract = convertToString(dR["Abstract"]);
                book.Kind = convertToString(dR["Kind"]);
                // Without an IsKindChanged column every row counts as unchanged, which sends
                // UpdateBookMark down its per-code update branch.
                if (table.Columns.Contains("IsKindChanged"))
                    book.IsKindChanged = Convert.ToBoolean(dR["IsKindChanged"]);
                else
                    book.IsKindChanged = false;
                TryAutoMarkBook(book, updateMark);
            }
        }

        private string convertToString(object obj)
        {
            // Null and DBNull both become ""; other values are trimmed, so "  TP3 " becomes "TP3".
            if (obj == null || obj == DBNull.Value)
                return "";
            return obj.ToString().Trim();
        }

        private void deleteBuffer(int BookID)
        {
            MD.BookID = BookID;
            MD.CmdType = 18;
            Delete(MD);
        }

        public bool TryAutoMarkBook(DrateTor book, bool updateMark, out List<AutoKindResult> result)
        {
            result = new List<AutoKindResult>();

            InitCondition();
            List<AutoKindFormula> formulas = new List<AutoKindFormula>();
            List<string> parentKinds = new List<string>();
            parentKinds.Add("");
            if (!CheckCondition(book, mDicCondition1, parentKinds, true, out formulas))
            {
                // Even with no match, updateMark still triggers the CmdType 18 delete for this
                // book.
                if (updateMark)
                    deleteBuffer(book.BookID);
                return false;
            }

            foreach (AutoKindFormula formula in formulas)
            {
                parentKinds.Clear();
                parentKinds.Add(formula.Kind);
                List<AutoKindFormula> formulas2 = new List<AutoKindFormula>();
                if (!CheckCondition(book, mDicCondition2, parentKinds, true, out formulas2))
                {
                    //查不到后数位公式，用"000"表示
                    AutoKindResult markResult = new AutoKindResult();
                    markResult.Kind1 = formula.Kind;
                    // For a first-level kind "TP" this yields "TP000", and both formula IDs are
                    // set to the first-level formula's ID.
                    markResult.Kind2 = formula.Kind + "000";
                    markResult.FormulaID1 = formula.FormulaID;
                    markResult.FormulaID2 = formula.FormulaID;
                    result.Add(markResult);
                    continue;
                }

                foreach (AutoKindFormula formula2 in formulas2)
                {
                    AutoKindResult markResult = new AutoKindResult();
                    markResult.Kind1 = formula2.ParentKind;
                    markResult.Kind2 = formula2.Kind;
                    // For a second-level match, FormulaID1 is 0 and Kind1 comes from the formula's
                    // ParentKind.
                    markResult.FormulaID1 = 0;
                    markResult.FormulaID2 = formula2.FormulaID;
                    result.Add(markResult);
                }
            }

            // Nothing is written unless BookID is positive and at least one code was found.
            if (updateMark && book.BookID > 0 && result.Count > 0)
                UpdateBookMark(book.BookID, book.IsKindChanged, result);

            return result.Count > 0;
        }

        /// <summary>
        /// Reads the stored codes with CmdType 19. If the book's kind changed and codes are already
        /// stored, the new Kind2 list is compared with them and written as a set with CmdType 20
        /// only when they differ. Otherwise each code is written one at a time with CmdType 16. In
        /// every case deleteBuffer runs last.
        /// </summary>
        private void UpdateBookMark(int BookID, bool IsKindChanged, List<AutoKindResult> Result)
        {
            MD.BookID = BookID;
            MD.CmdType = 19;
            DataTable table = GetDataTable(MD);
            if (IsKindChanged && table.Rows.Count > 0)
            {
                List<string> newCodes = new List<string>();
                List<string> storedCodes = new List<string>();
                foreach (AutoKindResult R in Result)
                    newCodes.Add(R.Kind2);
                foreach (DataRow dr in table.Rows)
                    storedCodes.Add(dr["MarkCode"].ToString());

                if (!BLL_GlbFunc.CompareTwoListString(newCodes, storedCodes))
                {
                    MD.MarkCodes = newCodes;
                    MD.CmdType = 20;
                    Insert(MD);
                }
            }
            else
            {
                // In this branch MD keeps the BookID set above, and only the formula IDs, MarkCode
                // and CmdType change for each code.
                foreach (AutoKindResult R in Result)
                {
                    MD.FormulaID1 = R.FormulaID1;
                    MD.FormulaID2 = R.FormulaID2;
                    MD.MarkCode = R.Kind2;
                    MD.CmdType = 16;
                    UpDate(MD);
                }
            }
            deleteBuffer(BookID);
        }
    }
}
