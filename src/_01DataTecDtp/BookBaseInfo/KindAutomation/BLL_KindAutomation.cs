/*
 * Declares the concrete business class over MD_KindAutomation and DAL_KindAutomation, plus the two
 * plain carriers the rule classes exchange: AutoKindFormula for a matched formula and
 * AutoKindResult for a chosen kind.
 */
using OBDAL._01DataTecDtp.BookBaseInfo.KindAutomation;
using OBModel._01DataTecDtp.BookBaseInfo.KindAutomaiton;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public class BLL_KindAutomation : BLL_OB<MD_KindAutomation, DAL_KindAutomation>
    {
    }

    public class AutoKindResult
    {
        public int FormulaID1 { set; get; }
        public int FormulaID2 { set; get; }
        public string Kind1 { set; get; }
        public string Kind2 { set; get; }
        public int AutoKindTypeID { set; get; }
        /// <summary>
        /// Prefers the second-level kind. With Kind1 "TP" and Kind2 "TP3" it returns "TP3"; with
        /// Kind2 null or empty it falls back to Kind1.
        /// </summary>
        public string TargetKind
        {
            get
            {
                if (!string.IsNullOrEmpty(Kind2))
                    return Kind2;
                return Kind1;
            }
        }

        /// <summary>
        /// Every member starts at 0 or "", so a failed attempt still hands back a result with no
        /// null strings.
        /// </summary>
        public AutoKindResult()
        {
            FormulaID1 = 0;
            FormulaID2 = 0;
            Kind1 = "";
            Kind2 = "";
            AutoKindTypeID = 0;
        }
    }
    public class AutoKindFormula
    {
        public string Kind { set; get; }
        public int FormulaID { set; get; }
        public string ParentKind { set; get; }
        public int SortID { set; get; }
        public string Formula { set; get; }
    }
}
