/*
 * Classifies a book two ways and lets the rule base win. It first asks BLL_AutoKindService over
 * HTTP, then matches two levels of FormulaType 0 formulas: parent kinds first, then a child kind
 * under one of the matched parents. The service answer replaces the rule answer only when the
 * rules find nothing or give a 半自动 result. With updateKind set, a service success is written with
 * CmdType 22, and the chosen result is written with CmdType 7.
 */
using System;
using System.Collections.Generic;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public class BLL_ForKindAutomation : BLL_AutoKindBase
    {
        public BLL_ForKindAutomation()
        {
            MD.FormulaType = 0;
        }
        BLL_AutoKindService BLL_Service = new BLL_AutoKindService();
        public bool TryAutoKindBook(DrateTor book, bool updateKind)
        {
            AutoKindResult serviceResult = new AutoKindResult();
            // GetBookDetail fills the passed book in place before the request. If it fails it
            // returns null, and the service call then returns false.
            bool serviceSuccess = BLL_Service.TryAutoKindBook(BLL_Service.GetBookDetail(book), out serviceResult);
            if (serviceSuccess)
            {
                if (updateKind)
                {
                    MD.BookID = book.BookID;
                    MD.Kind = serviceResult.Kind2;
                    MD.CmdType = 22;
                    UpDate(MD);
                }
            }

            bool ruleSuccess = false;
            AutoKindResult ruleResult = new AutoKindResult();
            // This overload writes its own result when updateKind is set, so a 半自动 rule result can
            // be written and then overwritten by the service result below.
            ruleSuccess = TryAutoKindBook(book, updateKind, out ruleResult);
            if (!ruleSuccess || ruleResult.AutoKindTypeID == Convert.ToInt32(AutoKindTypeEnum.半自动))
            {
                if (serviceSuccess)
                {
                    ruleResult = serviceResult;
                    if (updateKind)
                        UpdateAutoKindResult(book.BookID, ruleResult);
                    ruleSuccess = true;
                }
            }

            return ruleSuccess;
        }

        public bool TryAutoKindBook(DrateTor book, bool updateKind, out AutoKindResult result)
        {
            result = new AutoKindResult();

            InitCondition();
            List<AutoKindFormula> formulas = new List<AutoKindFormula>();
            List<string> parentKinds = new List<string>();
            parentKinds.Add("");
            if (!CheckCondition(book, mDicCondition1, parentKinds, true, out formulas))
                return false;

            // The second pass only considers formulas whose parent is one of the first-level kinds
            // just matched.
            parentKinds.Clear();
            foreach (AutoKindFormula formula in formulas)
                parentKinds.Add(formula.Kind);
            List<AutoKindFormula> formulas2 = new List<AutoKindFormula>();
            if (!CheckCondition(book, mDicCondition2, parentKinds, false, out formulas2))
                return false;
            // Only the first second-level formula is used. A SortID of 1 on it makes the result
            // 全自动; any other value makes it 半自动.
            AutoKindFormula subFormula = formulas2[0];

            result.Kind1 = subFormula.ParentKind;
            result.FormulaID1 = 0;
            result.Kind2 = subFormula.Kind;
            result.FormulaID2 = subFormula.FormulaID;
            result.AutoKindTypeID = subFormula.SortID == 1 ? Convert.ToInt32(AutoKindTypeEnum.全自动) : Convert.ToInt32(AutoKindTypeEnum.半自动);

            if (updateKind)
                UpdateAutoKindResult(book.BookID, result);

            return true;
        }

        private void UpdateAutoKindResult(int BookID, AutoKindResult result)
        {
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
