/*
 * Series business logic that adds three lookups to BLL_OB. Each lookup sets CmdType and either
 * SeriesID or SeriesName on the shared MD, then reduces Scalar() to a bool. CanDel is true on
 * null, and both existence checks are true on non-null. The written values stay on MD.
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_Series 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_Series : BLL_OB<MD_BaseInfo_Series, DAL_BaseInfo_Series>
    {
        /// <summary>
        /// 指定的出版社丛书代码能否删除，当有书籍使用该出版社丛书代码时，不能删除
        /// </summary>
        /// <param name="seriesid">出版社丛书编号</param>
        /// <returns></returns>
        public bool CanDel(int seriesid)
        {
            MD.CmdType = 3;
            MD.SeriesID = seriesid;
            // Only a null result under code 3 lets the series be deleted.
            return Scalar() == null;
        }

        /// <summary>
        /// 指定出版社丛书代码是否已存在
        /// </summary>
        /// <param name="seriesname">出版社丛书名称</param>
        /// <returns></returns>
        public bool ExistsSeriesName(string seriesname)
        {
            MD.CmdType = 2;
            MD.SeriesName = seriesname;
            // This name check uses code 2.
            return Scalar() != null;
        }

        public bool ExistSeriesID(int seriesid)
        {
            // The id check uses code 1 with the same SeriesID field that CanDel uses.
            MD.CmdType = 1;
            MD.SeriesID = seriesid;
            return Scalar() != null;
        }
    }
}
