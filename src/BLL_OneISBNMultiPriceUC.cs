/*
 * Hands the true-ID check to a privately held data-access instance, returning that instance's
 * answer and its message through ret.
 */
using OBModel; using OBDAL;


namespace PELTEZO
{
    public class BLL_OneISBNMultiPriceUC : BLL_OB<MD_OneISBNMultiPriceUC, DAL_OneISBNMultiPriceUC>
    {
        DAL_OneISBNMultiPriceUC Dal = new DAL_OneISBNMultiPriceUC();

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
    }
}
