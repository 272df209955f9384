namespace PELTEZO
{
    using OBModel; using OBDAL;

    
    /// <summary>
    /// 实体BLL类。 
    /// </summary>
    public class BLL_NewBookKind : BLL_OB<MD_NewBookKind, DAL_NewBookKind>
    {
        DAL_NewBookKind Dal = new DAL_NewBookKind();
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
    }
}
