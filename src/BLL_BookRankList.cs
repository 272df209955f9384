/*
 * Handles rank-list work. The two true-ID checks go straight to a separately held DAL instance,
 * while the sub-mark lookup sets SupMarkID and CmdType 6 on the shared model and runs the
 * inherited table query.
 */
namespace PELTEZO
{
	using System.Data;
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_BookRankList : BLL_OB<MD_BookRankList, DAL_BookRankList>
    {
        /// <summary>
        /// This separate DAL instance is used only by the two ID checks. The inherited GetDataTable
        /// path works through MD instead.
        /// </summary>
        DAL_BookRankList Dal = new DAL_BookRankList();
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

        public System.Data.DataTable GetSubMarkInfo(int SupMarkID)
        {
            MD.SupMarkID = SupMarkID;
            MD.CmdType = 6;
            return GetDataTable(MD);
        }


    }
}
