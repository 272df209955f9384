/*
 * Turns classification formulas, built from braced groups joined by & or |, into a tree of
 * condition nodes and tests book records against them. GenerateNodeTable walks the formula
 * recursively and writes one DataTable row per node, numbering nodes in pre-order from 1 and
 * giving the root parent 0. GenerateFormulaNodeList then turns those rows into ConditionNode
 * objects. CheckCondition walks that list from a chosen node: group nodes combine their children
 * with AND or OR, and each leaf holds one [field][relation][match] condition that is tested
 * against a DrateTor property. A second, string-based overload evaluates formula text directly
 * without building nodes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Text.RegularExpressions;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    /// <summary>
    /// 分类管理
    /// </summary>
    public class BLL_KindConfigCore
    {
        /// <summary>
        /// 基于表达式生成公式表
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="formulaID"></param>
        /// <returns></returns>
        public static DataTable GenerateNodeTable(string formula, int formulaID)
        {
            // Column order matches the positional values that GenerateNodeRow passes to Rows.Add:
            // formula ID, node ID, parent ID, leaf text and operator flag.
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("FormulaID", typeof(int));
            dtResult.Columns.Add("NodeID", typeof(int));
            dtResult.Columns.Add("ParentNodeID", typeof(int));
            dtResult.Columns.Add("Formula", typeof(string));
            dtResult.Columns.Add("IsAnd", typeof(bool));

            // The root gets parent 0, which no node uses as an ID because numbering starts at 1.
            // Its IsAnd of false is never read, because CheckCondition reads IsAnd only on
            // children. For example, "{[T][C][a]}&{[A][C][b]}" gives the rows (1,0,"",false),
            // (2,1,"{[T][C][a]}",true) and (3,1,"{[A][C][b]}",true).
            GenerateNodeRow(ref dtResult, formula, formulaID, 0, false);

            return dtResult;
        }


        /// <summary>
        /// Dto2List
        /// </summary>
        /// <param name="dtNode"></param>
        /// <returns></returns>
        public static List<ConditionNode> GenerateFormulaNodeList(int formulaID, DataTable dtNode)
        {
            // Every node gets the formulaID argument, and the table's own FormulaID column is not
            // read. Convert.ToString turns a DBNull Formula into an empty string, which makes that
            // row a group node. A DBNull in NodeID, ParentNodeID or IsAnd makes its Convert call
            // throw.
            List<ConditionNode> lstResult = new List<ConditionNode>();

            foreach (DataRow dr in dtNode.Rows)
            {
                ConditionNode node = new ConditionNode(formulaID);
                node.NodeID = Convert.ToInt32(dr["NodeID"]);
                node.ParentNodeID = Convert.ToInt32(dr["ParentNodeID"]);
                node.IsAnd = Convert.ToBoolean(dr["IsAnd"]);
                node.Formula = Convert.ToString(dr["Formula"]);

                lstResult.Add(node);
            }

            return lstResult;
        }

        /// <summary>
        /// 一个图书符合条件
        /// </summary>
        /// <param name="book"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        public static bool CheckCondition(DrateTor book, ConditionNode node, List<ConditionNode> lstNodes)
        {
            // Any node with non-empty Formula is a leaf, and its text is matched directly without
            // looking for children.
            if (node.IsSingle)
            {
                return CheckSingleCondition(book, node.Formula);
            }
            // Each child carries in IsAnd the operator that joins it to its siblings.
            if (lstNodes.Any(item => item.ParentNodeID == node.NodeID && !item.IsAnd))
            {
                // A single child with IsAnd false switches the whole group to OR. GenerateNodeRow
                // gives all siblings the same flag, so generated siblings agree. Children are
                // found by ParentNodeID alone, so lstNodes is expected to hold one formula's
                // nodes; nodes of another formula with the same parent ID would be treated as
                // children too.
                foreach (ConditionNode item in lstNodes)
                {
                    if (item.ParentNodeID != node.NodeID)
                        continue;
                    if (CheckCondition(book, item, lstNodes))
                    {
                        return true;
                    }
                }
                return false;
            }
            else
            {
                // In the AND branch, a group with no children passes through the loop untouched
                // and counts as matched.
                foreach (ConditionNode item in lstNodes)
                {
                    if (item.ParentNodeID != node.NodeID)
                        continue;
                    if (!CheckCondition(book, item, lstNodes))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// 是否组合条件
        /// </summary>
        /// <param name="formula"></param>
        /// <returns></returns>
        public static bool IsCombineCondition(string formula)
        {
            // True when a closing brace is followed by & or | and then an opening brace anywhere
            // in the text, with only spaces allowed between them. "{a} & {b}" is combined;
            // "{[T][C][a&b]}" is not, because its & sits inside a single group.
            if (Regex.IsMatch(formula, @"\} {0,}& {0,}\{", RegexOptions.Singleline)
                || Regex.IsMatch(formula, @"\} {0,}\| {0,}\{", RegexOptions.Singleline))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 分拆表达式
        /// </summary>
        /// <param name="formula"></param>
        /// <param name="blnAnd"></param>
        /// <returns></returns>
        public static List<string> SplitFormula(string formula, out bool blnAnd)
        {
            // The outer pair is removed only when the "{" that starts the formula closes at its
            // end. The length in the second Substring is taken from the untrimmed string, so
            // exactly one character is dropped at each end.
            if (formula.StartsWith("{") && formula.EndsWith("}") && IsOuterPair(formula))
            {
                formula = formula.Substring(1).Substring(0, formula.Length - 2);
            }

            // When no separator is found, blnAnd stays true. When there are several, the last one
            // wins: "{a}&{b}|{c}" returns three parts and false.
            blnAnd = true;

            List<string> lstResult = new List<string>();

            // Text with no braces at all comes back as a single part, for example a bare
            // "[T][C][a]".
            if (formula.IndexOf("{") < 0 && formula.IndexOf("}") < 0)
            {
                lstResult.Add(formula);
                return lstResult;
            }

            int intLeftC = 0;
            int intRightC = 0;

            StringBuilder sbTemp = new StringBuilder("");

            while (formula.Length > 0)
            {
                string temp = formula.Substring(0, 1);
                if (temp == "{")
                {
                    intLeftC++;
                }
                else if (temp == "}")
                {
                    intRightC++;
                }
                sbTemp.Append(temp);
                // A part ends when its braces balance, so nested groups stay whole:
                // "{{a}|{b}}&{c}" yields "{{a}|{b}}" and "{c}".
                if (intLeftC > 0 && intLeftC == intRightC)
                {
                    lstResult.Add(sbTemp.ToString());
                    sbTemp.Clear();
                    intLeftC = 0;
                    intRightC = 0;
                }
                else if (sbTemp.ToString().Trim() == "&" || sbTemp.ToString().Trim() == "|")
                {
                    // A buffer that holds only an operator, possibly padded with spaces, counts as
                    // a separator. The characters after it, spaces included, start the next part,
                    // so parts can carry leading spaces.
                    blnAnd = (sbTemp.ToString().Trim() == "&");
                    sbTemp.Clear();
                    intLeftC = 0;
                    intRightC = 0;
                }

                formula = formula.Substring(1);
            }

            // Characters left in the buffer after the last balanced group are not returned.
            return lstResult;
        }

        private static bool IsOuterPair(string formula)
        {
            // Returns at the first point where depth falls back to 0, which for text starting with
            // "{" is where that first brace closes; the result is true only if that is the last
            // character. "{{a}&{b}}" gives true, "{a}&{b}" gives false at index 2, and text that
            // never balances gives false.
            int depth = 0;
            for (int i = 0; i < formula.Length; i++)
            {
                depth += formula[i] == '{' ? 1 : formula[i] == '}' ? -1 : 0;
                if (depth == 0)
                    return i == formula.Length - 1;
            }
            return false;
        }

        /// <summary>
        /// 新建一行
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="formula"></param>
        private static void GenerateNodeRow(ref DataTable dt, string formula, int formulaID, int parentNodeID, bool isAnd)
        {
            // IDs follow the row count, and the group row is added before its children recurse.
            // Numbering is therefore pre-order, and a parent always has a smaller ID than its
            // descendants.
            int nodeID = dt.Rows.Count + 1;

            if (IsCombineCondition(formula))
            {
                // Group rows store an empty Formula, which is what makes ConditionNode.IsSingle
                // false for them.
                dt.Rows.Add(formulaID, nodeID, parentNodeID, "", isAnd);

                bool blnAnd = false;
                foreach (string str in SplitFormula(formula, out blnAnd))
                {
                    // All children at this level get the same operator flag from SplitFormula.
                    GenerateNodeRow(ref dt, str, formulaID, nodeID, blnAnd);
                }
            }
            else
            {
                // Leaf text keeps its outer braces, such as "{[T][C][a]}"; the regex in
                // CheckSingleCondition still finds the bracketed parts inside them.
                dt.Rows.Add(formulaID, nodeID, parentNodeID, formula, isAnd);
            }
        }

        /// <summary>
        /// 判断图书是否符合条件
        /// </summary>
        /// <param name="book"></param>
        /// <param name="formula"></param>
        /// <returns></returns>
        private static bool CheckCondition(DrateTor book, string formula)
        {
            // Evaluates formula text without a node table. One level is split; parts that still
            // join groups recurse, and the others are matched as leaves. An empty part list gives
            // true under AND and false under OR, and both branches stop at the first part that
            // decides the result.
            bool bAnd = true;
            //分拆
            List<string> formulaS = SplitFormula(formula, out bAnd);

            if (bAnd)  //&&
            {
                foreach (string item in formulaS)
                {
                    if (IsCombineCondition(item))
                    {
                        if (!CheckCondition(book, item))
                        {
                            return false;
                        }
                    }
                    else if (!CheckSingleCondition(book, item))
                    {
                        return false;
                    }
                }
                //全部符合
                return true;
            }
            else  //||
            {
                foreach (string item in formulaS)
                {
                    if (IsCombineCondition(item))
                    {
                        if (CheckCondition(book, item))
                        {
                            return true;
                        }
                    }
                    else if (CheckSingleCondition(book, item))
                    {
                        return true;
                    }
                }
                //有一项符合
                return false;
            }
        }

        /// <summary>
        /// 判断图书是否符合条件
        /// </summary>
        /// <param name="book"></param>
        /// <param name="formula">不含&&||</param>
        /// <returns></returns>
        private static bool CheckSingleCondition(DrateTor book, string formula)
        {
            // The lazy groups end each part at the first "]", so a match text cannot contain "]".
            // Text around the three parts is ignored, and a formula without them matches nothing.
            // For example, "[T][C][math%guide]" gives field T, relation C and match "math%guide".
            Regex exp = new Regex(@"\[(.*?)\]\[(.*?)\]\[(.*?)\]", RegexOptions.Singleline);
            Match exMatch = exp.Match(formula);
            if (!exMatch.Success)
            {
                return false;
            }

            // Field and relation are compared exactly, case-sensitively and without trimming; only
            // the match text is trimmed.
            string field = exMatch.Groups[1].Value;
            string relation = exMatch.Groups[2].Value;
            string match = exMatch.Groups[3].Value.Trim();

            // S&T needs both Title and SeriesTitle to satisfy the relation, while S|T needs either
            // one.
            if (field == "S&T" || field == "T&S")  //1
            {
                return CheckSingleCondition(relation, book.Title, match) && CheckSingleCondition(relation, book.SeriesTitle, match);
            }
            else if (field == "S|T" || field == "T|S")  //2
            {
                return CheckSingleCondition(relation, book.Title, match) || CheckSingleCondition(relation, book.SeriesTitle, match);
            }
            else if (field == "C")  //3
            {
                return CheckSingleCondition(relation, book.CIP, match);
            }
            else if (field == "T")  //4
            {
                return CheckSingleCondition(relation, book.Title, match);
            }
            else if (field == "S")  //5
            {
                return CheckSingleCondition(relation, book.SeriesTitle, match);
            }
            else if (field == "A")  //6
            {
                return CheckSingleCondition(relation, book.Author, match);
            }
            else if (field == "K")  //7
            {
                return CheckSingleCondition(relation, book.KindSale, match);
            }
            else if (field == "P")  //8
            {
                // Price is passed boxed, so it is never null and is compared through its ToString
                // text; the same holds for PublishID under PID.
                return CheckSingleCondition(relation, book.Price, match);
            }
            else if (field == "OBK")  //9
            {
                return CheckSingleCondition(relation, book.Kind, match);
            }
            else if (field == "RG")
            {
                return CheckSingleCondition(relation, book.ReaderGroup, match);
            }

            else if (field == "L")
            {
                return CheckSingleCondition(relation, book.Language, match);
            }
            else if (field == "TH")
            {
                return CheckSingleCondition(relation, book.ThemeWord, match);
            }
            else if (field == "AUI")
            {
                return CheckSingleCondition(relation, book.AuthorIntroduction, match);
            }
            else if (field == "ABS")
            {
                return CheckSingleCondition(relation, book.Abstract, match);
            }
            else if (field == "REC")
            {
                return CheckSingleCondition(relation, book.Recommendation, match);
            }
            else if (field == "CHA")
            {
                return CheckSingleCondition(relation, book.Chapter, match);
            }
            else if (field == "JDK")
            {
                return CheckSingleCondition(relation, book.JDKind, match);
            }
            else if (field == "DDK")
            {
                return CheckSingleCondition(relation, book.DDKind, match);
            }
            else if (field == "PID")
            {
                return CheckSingleCondition(relation, book.PublishID, match);
            }

            else if (field == "SRC")
            {
                return CheckSingleCondition(relation, book.InputSource, match);//书目来源
            }

            // An unrecognised field code counts as no match.
            return false;
        }
        /// <summary>
        /// 基于规则检索一列是否有数据符合
        /// </summary>
        /// <param name="field"></param>
        /// <param name="value"></param>
        /// <param name="match"></param>
        /// <returns></returns>
        private static bool CheckSingleCondition(string logic, object value, string match)
        {
            // A null or DBNull value fails every relation, including the negated ones such as !C.
            if (value == null || value == DBNull.Value)
            {
                return false;
            }
            // Any & in the match selects the AND branch. Otherwise the text is split on | and the
            // OR branch runs, which also covers a single term with neither sign. A mix such as
            // "a&b|c" goes to the AND branch, where "b|c" stays one literal term.
            bool blnAnd = (match.IndexOf('&') > -1);
            // Matching ignores case because both the value and each term are lowercased.
            string strValue = value.ToString().ToLower();

            if (blnAnd)
            {
                #region "&&"
                string[] strList = match.Split(new char[] { '&' });
                foreach (string item in strList)
                {
                    // Blank terms and a lone % are skipped; if every term is skipped, the AND
                    // branch ends true.
                    if (string.IsNullOrEmpty(item.Trim()) || item.Trim() == "%")
                    {
                        continue;
                    }
                    // Only + . ( and ) are escaped, and % becomes a lazy wildcard, so "math%guide"
                    // becomes the pattern "math.*?guide"; other regex characters keep their regex
                    // meaning. Terms are not trimmed, so spaces around & stay in the pattern.
                    string temp = item.Replace("+", @"\+").Replace(".", @"\.").Replace("(", @"\(").Replace(")", @"\)").Replace("%", ".*?").ToLower();

                    // Under AND, C requires every term to appear in the value and !C requires that
                    // none appears.
                    if (logic == "C")  //包含
                    {
                        if (!Regex.IsMatch(strValue, temp, RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "!C")   //不包含
                    {
                        if (Regex.IsMatch(strValue, temp, RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "LC") //左包含
                    {
                        // LC anchors the term at the start of the value, and RC anchors it at the
                        // end.
                        if (!Regex.IsMatch(strValue, "^" + temp, RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "!LC") //左不包含
                    {
                        if (Regex.IsMatch(strValue, "^" + temp, RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "RC")//右包含
                    {
                        if (!Regex.IsMatch(strValue, temp + "$", RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "!RC")//右不包含
                    {
                        if (Regex.IsMatch(strValue, temp + "$", RegexOptions.Singleline))
                        {
                            return false;
                        }
                    }
                    else if (logic == "=")//相同
                    {
                        // = and != compare the whole lowercased value with the untrimmed term as
                        // literal text, with no % wildcard.
                        if (strValue != item.ToLower())
                        {
                            return false;
                        }
                    }
                    else if (logic == "!=")//不相同
                    {
                        if (strValue == item.ToLower())
                        {
                            return false;
                        }
                    }
                    else if (logic == "≥")
                    {
                        if (Convert.ToDouble(strValue) < Convert.ToDouble(item.Trim()))
                        {
                            return false;
                        }
                    }
                    else if (logic == "≤")
                    {
                        if (Convert.ToDouble(strValue) > Convert.ToDouble(item.Trim()))
                        {
                            return false;
                        }
                    }
                }
                // An unrecognised relation fails no term, so the AND branch returns true for it.
                return true;
                #endregion "&&"
            }
            else
            {
                #region "||"
                // Under OR, C succeeds on the first term found and !C on the first term missing.
                string[] strList = match.Split(new char[] { '|' });
                foreach (string item in strList)
                {
                    if (string.IsNullOrEmpty(item.Trim()) || item.Trim() == "%")
                    {
                        continue;
                    }
                    string temp = item.Replace("+", @"\+").Replace(".", @"\.").Replace("(", @"\(").Replace(")", @"\)").Replace("%", ".*?").ToLower();

                    if (logic == "C")  //包含
                    {
                        if (Regex.IsMatch(strValue, temp, RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "!C")   //不包含
                    {
                        if (!Regex.IsMatch(strValue, temp, RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "LC") //左包含
                    {
                        if (Regex.IsMatch(strValue, "^" + temp, RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "!LC") //左不包含
                    {
                        if (!Regex.IsMatch(strValue, "^" + temp, RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "RC")//右包含
                    {
                        if (Regex.IsMatch(strValue, temp + "$", RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "!RC")//右不包含
                    {
                        if (!Regex.IsMatch(strValue, temp + "$", RegexOptions.Singleline))
                        {
                            return true;
                        }
                    }
                    else if (logic == "=")//相同
                    {
                        if (strValue == item.ToLower())
                        {
                            return true;
                        }
                    }
                    else if (logic == "!=")//不相同
                    {
                        if (strValue != item.ToLower())
                        {
                            return true;
                        }
                    }
                    else if (logic == "≥")
                    {
                        // A Price of 25 with match "20|30" succeeds under ≥ on the first term,
                        // because 25 ≥ 20.
                        if (Convert.ToDouble(strValue) >= Convert.ToDouble(item.Trim()))
                        {
                            return true;
                        }
                    }
                    else if (logic == "≤")
                    {
                        if (Convert.ToDouble(strValue) <= Convert.ToDouble(item.Trim()))
                        {
                            return true;
                        }
                    }
                }

                // Reached when no term succeeded, when every term was skipped, or when the
                // relation is unrecognised.
                return false;
                #endregion "||"
            }

        }
    }

    /// <summary>
    /// 匹配条件节点
    /// </summary>
    public class ConditionNode
    {
        public ConditionNode(int formulaID)
        {
            // A new node's Formula is null, so it counts as a group node until Formula is set.
            FormulaID = formulaID;
        }

        public int FormulaID
        {
            get;
            set;
        }

        /// <summary>
        /// GenerateNodeRow numbers nodes from 1, which leaves 0 free to mark the root's parent.
        /// </summary>
        public int NodeID
        {
            get;
            set;
        }

        //上一级节点联系，And、Or
        public bool IsAnd
        {
            get;
            set;
        }

        public int ParentNodeID
        {
            get;
            set;
        }

        public bool IsSingle
        {
            get
            {
                // Group nodes are stored with an empty Formula, so any non-empty text marks a
                // leaf.
                return !string.IsNullOrEmpty(Formula);
            }
        }

        //匹配条件
        public string Formula
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 图书信息
    /// </summary>
    public class DrateTor
    {
        public int BookID
        {
            get;
            set;
        }

        public string ISBN
        {
            get;
            set;
        }

        /// <summary>
        /// Read by the T, S&amp;T and S|T field codes; a string property left null fails every
        /// relation in the matcher.
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        public string SeriesTitle
        {
            get;
            set;
        }

        public string CIP
        {
            get;
            set;
        }

        /// <summary>
        /// Price is a double, so the ≥ and ≤ relations can parse its text back into a number.
        /// </summary>
        public double Price
        {
            get;
            set;
        }

        public string Author
        {
            get;
            set;
        }

        public string KindSale
        {
            get;
            set;
        }

        public string Kind
        {
            get;
            set;
        }

        public string ReaderGroup
        {
            get;
            set;
        }

        public string Language
        {
            get;
            set;
        }

        public string ThemeWord
        {
            get;
            set;
        }

        public string Recommendation
        {
            get;
            set;
        }

        public string AuthorIntroduction
        {
            get;
            set;
        }

        public string Abstract
        {
            get;
            set;
        }

        public string JDKind
        {
            get;
            set;
        }

        public string DDKind
        {
            get;
            set;
        }

        public string Chapter
        {
            get;
            set;
        }

        public bool IsKindChanged
        {
            get;
            set;
        }
        public string Catalogue
        {
            get;
            set;
        }

        public string Writer
        {
            get;
            set;
        }

        public string BookEditor
        {
            get;
            set;
        }


        public string PublishName
        {
            get;
            set;
        }

        public string SupName
        {
            get;
            set;
        }

        public int PublishID
        {
            get;
            set;
        }

        /// <summary>
        /// 用于确定来源是订单生成、新书预入库
        /// </summary>
        public string InputSource
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 节点属性，编辑内存中节点
    /// </summary>
    public class KindNodeProperty
    {
        /// <summary>
        /// Leaves every flag false and every string null.
        /// </summary>
        public KindNodeProperty()
        {
        }

        public KindNodeProperty(bool isKindNode, bool isAnd, bool isSingle)
        {
            // Only the three flags are set; FormulaID, Kind, Formula, SortID and ParentKind keep
            // their defaults.
            IsKindNode = isKindNode;
            IsAnd = isAnd;
            IsSingle = isSingle;
        }

        public int FormulaID
        {
            get;
            set;
        }

        public string Kind
        {
            get;
            set;
        }

        public string Formula
        {
            get;
            set;
        }

        public int SortID
        {
            get;
            set;
        }

        public string ParentKind
        {
            get;
            set;
        }

        public bool IsKindNode
        {
            get;
            set;
        }

        public bool IsAnd
        {
            get;
            set;
        }

        public bool IsSingle
        {
            get;
            set;
        }

    }

}
