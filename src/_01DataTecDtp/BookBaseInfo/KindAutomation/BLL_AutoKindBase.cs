/*
 * Loads field and logic lookup tables and per-kind condition formulas from the database, then
 * tests a book against those formulas to pick its publication kinds. InitBaseInfo lazily fills the
 * two lookup tables that back DtFieldSet, DtLogicSet and TransformSingleCondition. InitCondition
 * builds one node list per first-level and second-level formula, and RefreshCondition rebuilds
 * them. Every query goes through the shared MD model, so each step overwrites MD.CmdType first.
 * Subclasses override TryAutoKindBook and call CheckCondition over mDicCondition1 or
 * mDicCondition2.
 */
using CommonLib;
using OBModel._01DataTecDtp.BookBaseInfo;
using OBModel._01DataTecDtp.BookBaseInfo.KindAutomaiton;
using OBDAL._01DataTecDtp.BookBaseInfo.KindAutomation;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAutomation
{
    public abstract class BLL_AutoKindBase : BLL_OB<MD_KindAutomation, DAL_KindAutomation>
    {
        protected DataTable mDtFieldSet;
        protected DataTable mDtLogicSet;
        protected DataTable mDtKind1Fomula;
        protected DataTable mDtKind2Fomula;
        // 一级出版类型的判断条件
        protected Dictionary<AutoKindFormula, List<ConditionNode>> mDicCondition1;
        // 二级出版类型的判断条件
        protected Dictionary<AutoKindFormula, List<ConditionNode>> mDicCondition2;

        public DataTable DtFieldSet
        {
            get
            {
                InitBaseInfo();

                return this.mDtFieldSet;
            }
        }

        public DataTable DtLogicSet
        {
            get
            {
                InitBaseInfo();

                return this.mDtLogicSet;
            }
        }

        // 每次启动自动识别程序的时候，从数据库中加载数据。
        private void InitBaseInfo()
        {
            // The tables load only once: a single INIT query returns the field set as table 0 and
            // the logic set as table 1. Later calls keep the cached tables even if the database
            // has changed.
            if (mDtFieldSet == null || mDtLogicSet == null)
            {
                MD.CmdType = (int)XX_CmdType.INIT;
                DataSet ds = this.GetDataSet(MD);
                mDtFieldSet = ds.Tables[0];
                mDtLogicSet = ds.Tables[1];
            }
        }

        /// <summary>
        /// The dictionaries are built only while mDicCondition1 is null, and RefreshCondition
        /// clears it to force a rebuild. QUERYONE returns the first-level formulas in table 0. Only
        /// when MD.FormulaType is 0 or 2 does it also return the second-level formulas in table 1;
        /// for any other type mDicCondition2 stays empty.
        /// </summary>
        protected void InitCondition()
        {
            if (mDicCondition1 == null)
            {
                MD.CmdType = (int)XX_CmdType.QUERYONE;
                DataSet ds = this.GetDataSet(MD);
                mDtKind1Fomula = ds.Tables[0];
                if (MD.FormulaType == 0 || MD.FormulaType == 2)
                {
                    mDtKind2Fomula = ds.Tables[1];
                }

                mDicCondition1 = new Dictionary<AutoKindFormula, List<ConditionNode>>();
                mDicCondition2 = new Dictionary<AutoKindFormula, List<ConditionNode>>();

                foreach (DataRow r in mDtKind1Fomula.Rows)
                {
                    AutoKindFormula fun = new AutoKindFormula();
                    fun.Kind = r["Kind"].ToString();
                    fun.FormulaID = Convert.ToInt32(r["ID"]);
                    fun.SortID = Convert.ToInt32(r["sortID"]);
                    // First-level formulas get an empty ParentKind, so CheckCondition matches them
                    // only when the caller's parentKind list contains "".
                    fun.ParentKind = "";

                    // 为每个一级出版类型创建了一个link链表。
                    mDicCondition1.Add(fun, GenerateFormulaNodeList(fun.FormulaID));
                }

                if (MD.FormulaType == 0 || MD.FormulaType == 2)
                {
                    foreach (DataRow r in mDtKind2Fomula.Rows)
                    {
                        AutoKindFormula fun = new AutoKindFormula();
                        fun.Kind = r["Kind"].ToString();
                        fun.FormulaID = Convert.ToInt32(r["ID"]);
                        fun.SortID = Convert.ToInt32(r["sortID"]);
                        fun.ParentKind = r["ParentKind"].ToString();

                        mDicCondition2.Add(fun, GenerateFormulaNodeList(fun.FormulaID));
                    }
                }

                // Only the dictionaries are kept, so the raw tables are disposed. Table 1 is
                // disposed under the same FormulaType test, because it exists only then.
                mDtKind1Fomula.Dispose();
                mDtKind1Fomula = null;
                if (MD.FormulaType == 0 || MD.FormulaType == 2)
                {
                    mDtKind2Fomula.Dispose();
                    mDtKind2Fomula = null;
                }
            }
        }

        public void RefreshCondition()
        {
            mDicCondition1 = null;
            mDicCondition2 = null;
            InitCondition();
        }

        public DataTable GenerateNodeTable(string formula, int formulaID)
        {
            return BLL_KindConfigCore.GenerateNodeTable(formula, formulaID);
        }

        // 为formulaID表示公式的节点生成link链表
        protected List<ConditionNode> GenerateFormulaNodeList(int formulaID)
        {
            // This overwrites the shared MD, so after InitCondition MD holds the last formula's ID
            // and the OTHERS command.
            MD.FormulaID = formulaID;
            MD.CmdType = (int)XX_CmdType.OTHERS;

            DataTable dt = GetDataTable(MD);

            return BLL_KindConfigCore.GenerateFormulaNodeList(formulaID, dt);
        }

        /// <summary>
        /// Each formula whose ParentKind is in parentKind has its node list, starting from its
        /// first node, checked by BLL_KindConfigCore.CheckCondition. With searchAll false the walk
        /// stops at the first match, so tgtFormulas then holds at most one entry. When nothing
        /// matches, tgtFormulas is an empty list, not null.
        /// </summary>
        protected bool CheckCondition(DrateTor book, Dictionary<AutoKindFormula, List<ConditionNode>> dicCondition,
            List<string> parentKind, bool searchAll, out List<AutoKindFormula> tgtFormulas)
        {
            bool retVal = false;
            tgtFormulas = new List<AutoKindFormula>();

            foreach (KeyValuePair<AutoKindFormula, List<ConditionNode>> pair in dicCondition)
            {
                if (parentKind.Contains(pair.Key.ParentKind) &&
                    BLL_KindConfigCore.CheckCondition(book, pair.Value[0], pair.Value))
                {
                    tgtFormulas.Add(pair.Key);
                    retVal = true;
                    if (searchAll != true)
                    {
                        break;
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Only the first [field][logic][value] group in formatstring is converted; with no such
        /// group the result is "". For example, with toFormula true, "[书名][包含][X]" becomes the Sign
        /// of the field row whose Field_Cn is 书名, then the Sign of the logic row whose Description
        /// is 包含, then X trimmed, each in brackets. With false the lookups run from Sign back to
        /// Field_Cn and Description.
        /// </summary>
        public string TransformSingleCondition(string formatstring, bool toFormula)
        {
            this.InitBaseInfo();

            string sRetVal = "";
            Regex regex = new Regex(@"\[(.*?)\]\[(.*?)\]\[(.*?)\]", RegexOptions.Singleline);
            Match m = regex.Match(formatstring);
            if (m.Success == true)
            {
                if (toFormula == true)
                {
                    // Single quotes are doubled so each name is a valid DataTable.Select literal.
                    // If no row matches, indexing the empty result with [0] throws.
                    sRetVal = ("[" + this.mDtFieldSet.Select("Field_Cn='" + m.Groups[1].Value.Trim().Replace("'", "''") + "'")[0]["Sign"].ToString() + "]" +
                        "[" + this.mDtLogicSet.Select("Description='" + m.Groups[2].Value.Trim().Replace("'", "''") + "'")[0]["Sign"].ToString() + "]" +
                        "[" + m.Groups[3].Value.Trim() + "]");
                }
                else
                {
                    sRetVal = ("[" + this.mDtFieldSet.Select("Sign='" + m.Groups[1].Value.Trim().Replace("'", "''") + "'")[0]["Field_Cn"].ToString() + "]" +
                        "[" + this.mDtLogicSet.Select("Sign='" + m.Groups[2].Value.Trim().Replace("'", "''") + "'")[0]["Description"].ToString() + "]" +
                        "[" + m.Groups[3].Value.Trim() + "]");
                }
            }
            return sRetVal;
        }

        /// <summary>
        /// The default finds nothing: results is null and the return is false.
        /// </summary>
        public virtual bool TryAutoKindBook(DrateTor book, out List<AutoKindResult> results)
        {
            results = null;
            return false;
        }
    }
}
