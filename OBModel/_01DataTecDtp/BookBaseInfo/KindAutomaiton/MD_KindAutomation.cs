/*
 * Brings a formula and a book together with two further formula IDs, an auto-kind type ID, a kind
 * and mark codes; MarkCodes starts null, so callers must set it before adding codes.
 */
using System.Collections.Generic;

namespace OBModel._01DataTecDtp.BookBaseInfo.KindAutomaiton
{
    /// <summary>自动分类、自动加标：公式与图书分类结果</summary>
    public class MD_KindAutomation : MD_OB
    {
        /// <summary>0 分类, 1 分类审核, 2 加标, 3 非书判断</summary>
        public int FormulaType { get; set; }
        public int FormulaID { get; set; }
        public int BookID { get; set; }
        public int FormulaID1 { get; set; }
        public int FormulaID2 { get; set; }
        public int AutoKindTypeID { get; set; }
        public string Kind { get; set; }
        public string MarkCode { get; set; }
        public List<string> MarkCodes { get; set; }
    }
}
