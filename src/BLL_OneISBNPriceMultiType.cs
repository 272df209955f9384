/*
 * Combines two queries on the shared model, task eligibility (CmdType 5) and a column name
 * (CmdType 4), with two true-ID checks delegated to a separate data-access object.
 */
using OBModel; using OBDAL;

namespace PELTEZO
{
    public class BLL_OneISBNPriceMultiType :BLL_OB<MD_OneISBNPriceMultiType,DAL_OneISBNPriceMultiType>
    {
        /// <summary>
        /// This field's type is DAL_OneISBNMultiPriceModify, not DAL_OneISBNPriceMultiType, so both
        /// ID checks run that class's logic.
        /// </summary>
        DAL_OneISBNMultiPriceModify Dal = new DAL_OneISBNMultiPriceModify();

        /// <summary>
        /// 是否可以创建任务
        /// 此记录至少大于一个月，且本数据集不存在处理结果和调整过的价格，是可能创建当前记录的任务
        /// </summary>
        /// <returns></returns>
        public bool IFCreateTask()
        {
            MD.CmdType = 5;
            // The scalar is cast straight to int, so a null or non-int result throws. Any value
            // above 0 allows the task.
            return (int)Scalar()>0;
        }

        public string GetColumnName()
        {
            MD.CmdType = 4;
            // The scalar is cast to string, so a null result returns null and a non-string result
            // throws.
            return (string)Scalar();
        }
    #region 价格异常中的前三个功能

            /// <summary>
            /// 判断当前选中图书的销量是否超过推荐的真实ＩＤ
            /// </summary>
            /// <param name="bookid"></param>
            /// <param name="trueid"></param>
            /// <returns></returns>
            public bool CheckTrueIDIsValid(int bookid, int trueid, out string ret)
            {
                return Dal.CheckTrueIDIsValid(bookid, trueid, out ret);
            }

            /// <summary>
            /// 当前图书ＩＤ是否是此记录中的推荐图书ＩＤ（推荐图书ＩＤ可能会随着数据的变化而变化）
            /// </summary>
            /// <param name="bookid"></param>
            /// <returns></returns>
            public bool CurBookIdIsTrueID(int bookid, out string ret)
            {
                return Dal.CurBookIdIsTrueID(bookid, out ret);
            }
    #endregion
    }
}
