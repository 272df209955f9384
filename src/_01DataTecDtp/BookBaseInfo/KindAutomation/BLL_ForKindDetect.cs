/*
 * Matches a book against one level of FormulaType 1 formulas and returns one result per matched
 * formula, with that formula's kind in Kind1 and no second-level kind. Unlike the other rule
 * classes, it leaves AutoKindTypeID at 0 and writes nothing back.
 */
using System.Collections.Generic;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    /// <summary>
    /// 分类审核——自动审核类
    /// </summary>
    public class BLL_ForKindDetect : BLL_AutoKindBase
    {
        public BLL_ForKindDetect()
        {
            MD.FormulaType = 1;
        }

        public override bool TryAutoKindBook(DrateTor book, out List<AutoKindResult> results)
        {
            results = new List<AutoKindResult>();

            InitCondition();
            List<AutoKindFormula> formulas = new List<AutoKindFormula>();
            List<string> parentKinds = new List<string>();
            parentKinds.Add("");
            if (!CheckCondition(book, mDicCondition1, parentKinds, true, out formulas))
                return false;

            foreach (AutoKindFormula formula in formulas)
            {
                AutoKindResult result = new AutoKindResult();
                result.Kind1 = formula.Kind;
                result.FormulaID1 = formula.FormulaID;
                result.Kind2 = "";
                result.FormulaID2 = 0;
                results.Add(result);
            }

            return results.Count > 0;
        }
    }
}
