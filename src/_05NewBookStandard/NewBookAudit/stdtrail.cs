/*
 * Two implementations of IStdTrailIntf decide what an audit screen allows at each EStdAudit state.
 * StdTrailB covers basic-info audit: trail buttons only at seInit or seReturn, modification only
 * at seReturn, and batch audits set seInit. StdTrailE covers editing: trail buttons at the three
 * value states, modification at seInit or seOKValue, a return at seWrongValue, and batch audits
 * set seOKValue. BookQuestion is a plain holder for a question's name, ids and feedback flags.
 */
using System;
using OBDAL;

namespace PELTEZO._05NewBookStandard.NewBookAudit
{
    /// <summary>
    /// 基础信息审核时的轨迹，添加使用颜色、使用范围、修改使用范围
    /// </summary>
    public class StdTrailB : IStdTrailIntf
    {
        #region IStdTrailIntf 成员

        public bool CanEanleTrailRB(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seInit || stdaudit == (int)OBModel.EStdAudit.seReturn;
        }

        public bool CanEanbleModify(int stdaudit, int kindaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seReturn;
        }

        public bool CanAdd2Grid(string filename)
        {
            return true;
        }

        public bool CanEanleETrailRB(int kindaudit, int datasrc)
        {
            return false;
        }

        public bool CanEanleETrailRB(int stdaudit)
        {
            return false;
        }

        /// <summary>
        /// Follows CanEanleTrailRB, so it is enabled at seInit or seReturn.
        /// </summary>
        public bool CanEanbleWaitBTrailRB(int stdaudit)
        {
            return this.CanEanleTrailRB(stdaudit);
        }

        public bool CanEnableOBKindModify()
        {
            return false;
        }

        /// <summary>
        /// Type 1 books are read-only only for fieldtype 1, type 2 books are read-only for every
        /// field, and any other book type is editable.
        /// </summary>
        public bool SetTbReadOnly(string bindingname, int fieldtype, int booktype)
        {
            bindingname = bindingname.ToLower();

            //先看是不是不用完善图书
            if (booktype == 1)
            {
                //需要完善的图书
                return fieldtype == 1;
            }
            else if (booktype == 2)
            {
                //不需要完善的图书
                return true;
            }

            return false;
        }

        public bool CanLblClick(int stdaudit)
        {
            return false;
        }

        public bool IsReturn(int stdaudit)
        {
            return false;
        }

        public bool IsCanNext(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seInit;
        }

        /// <summary>
        /// The return fields pass through unchanged for every state.
        /// </summary>
        public string SetRetFieldV(string retfields, int oldstdaudit, int stdaudit)
        {
            return retfields;
        }

        public int BatStdAuditValue()
        {
            return (int)OBModel.EStdAudit.seInit;
        }

        public bool CanExtract()
        {
            return false;
        }

        public bool NeedToCheckID()
        {
            return false;
        }
        #endregion
    }

    /// <summary>
    /// 编辑加工时的轨迹
    /// </summary>
    public class StdTrailE : IStdTrailIntf
    {
        #region IStdTrailIntf 成员

        public bool CanEanleTrailRB(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seWrongValue || stdaudit == (int)OBModel.EStdAudit.seWaitValue ||
                stdaudit == (int)OBModel.EStdAudit.seOKValue;
        }

        public bool CanEanbleModify(int stdaudit, int kindaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seInit || stdaudit == (int)OBModel.EStdAudit.seOKValue;
        }

        public bool CanAdd2Grid(string filename)
        {
            return true;
        }

        /// <summary>
        /// Enabled for every kind audit and data source.
        /// </summary>
        public bool CanEanleETrailRB(int kindaudit, int datasrc)
        {
            return true;
        }

        public bool CanEanleETrailRB(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seInit || 
                stdaudit == (int)OBModel.EStdAudit.seOKValue;
        }

        public bool CanEanbleWaitBTrailRB(int stdaudit)
        {
            return false;
        }

        public bool CanEnableOBKindModify()
        {
            return true;
        }

        public bool CanLblClick(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seInit || stdaudit == (int)OBModel.EStdAudit.seWrongValue;
        }

        /// <summary>
        /// Moving on to seWaitValue or seOKValue clears the return reasons; oldstdaudit is not
        /// consulted.
        /// </summary>
        public string SetRetFieldV(string retfields, int oldstdaudit, int stdaudit)
        {
            //如果往下处理，那么什么原因都不返回
            if (stdaudit == (int)OBModel.EStdAudit.seWaitValue || stdaudit == (int)OBModel.EStdAudit.seOKValue)
                return "";

            return retfields;
        }

        public bool IsReturn(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seWrongValue;
        }

        /// <summary>
        /// True only in the two forward states seOKValue and seWaitValue.
        /// </summary>
        public bool IsCanNext(int stdaudit)
        {
            return stdaudit == (int)OBModel.EStdAudit.seOKValue
                || stdaudit == (int)OBModel.EStdAudit.seWaitValue;
        }

        /// <summary>
        /// Unlike StdTrailB, the title field of a type 1 book stays editable even when fieldtype is
        /// 1.
        /// </summary>
        public bool SetTbReadOnly(string bindingname, int fieldtype, int booktype)
        {
            //先看是不是不用完善图书
            if (booktype == 1)
            {
                //需要完善的图书,除了是可输入的和不是书名之外都是只读
                return fieldtype == 1 && bindingname.ToLower() != "title";
            }
            else if (booktype == 2)
            {
                //不需要完善的图书
                return true;
            }

            return false;
        }

        public int BatStdAuditValue()
        {
            return (int)OBModel.EStdAudit.seOKValue;
        }

        public bool CanExtract()
        {
            return true;
        }

        public bool NeedToCheckID()
        {
            return true;
        }
        #endregion
    }

    public class BookQuestion
    {
        public string QuestionName { get; set; }

        public int QuestionID { get; set; }

        public int GroupID { get; set; }

        public bool CanFeedback { get; set; }

        public bool AutoFeedback { get; set; }
    }
}
