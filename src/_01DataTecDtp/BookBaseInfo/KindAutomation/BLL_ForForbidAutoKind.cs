/*
 * Checks a book against the first condition level of the FormulaType 3 formulas and turns each
 * matched formula into a 非书判断 result, with the formula's Kind in Kind1 and an empty Kind2. The
 * boolean overload runs that check and, when asked, writes the first result with CmdType 7.
 */
using System;
using System.Collections.Generic;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public class BLL_ForForbidAutoKind : BLL_AutoKindBase
    {
        public BLL_ForForbidAutoKind()
        {
            MD.FormulaType = 3;
        }

        public override bool TryAutoKindBook(DrateTor book, out List<AutoKindResult> results)
        {
            results = new List<AutoKindResult>();

            InitCondition();
            List<AutoKindFormula> formulas = new List<AutoKindFormula>();
            List<string> parentKinds = new List<string>();
            parentKinds.Add("");
            // A false here leaves results empty. This class passes false to CheckCondition, where
            // the detect and mark classes pass true.
            if (!CheckCondition(book, mDicCondition1, parentKinds, false, out formulas))
                return false;

            foreach (AutoKindFormula formula in formulas)
            {
                AutoKindResult result = new AutoKindResult();
                result.AutoKindTypeID = Convert.ToInt32(AutoKindTypeEnum.非书判断);
                result.Kind1 = formula.Kind;
                result.FormulaID1 = formula.FormulaID;
                result.Kind2 = "";
                result.FormulaID2 = 0;
                results.Add(result);
            }

            return results.Count > 0;
        }

        public bool TryAutoKindBook(DrateTor book, bool updateKind)
        {
            List<AutoKindResult> results;
            bool Success = TryAutoKindBook(book, out results);
            if (Success && updateKind)
                UpdateAutoKindResult(book.BookID, results[0]);
            return Success;
        }

        private void UpdateAutoKindResult(int BookID, AutoKindResult result)
        {
            // A BookID of zero or below skips the write.
            if (BookID <= 0)
                return;

            MD.BookID = BookID;
            MD.FormulaID1 = result.FormulaID1;
            MD.FormulaID2 = result.FormulaID2;
            MD.Kind = result.Kind2;
            MD.AutoKindTypeID = result.AutoKindTypeID;
            MD.CmdType = 7;
            UpDate(MD);
        }
    }
}
