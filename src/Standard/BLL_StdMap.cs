/*
 * Binds MD_StdMap to DAL_StdMap through BLL_OB and keeps a replaceable MD_StdMap instance in
 * mdStdMap. CanAdd decides its answer from the base Scalar result.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    /// <summary>
    /// 标准图书发布对应关系
    /// </summary>
    public class BLL_StdMap : BLL_OB<MD_StdMap, DAL_StdMap>
    {

        private MD_StdMap MdStdMap = new MD_StdMap();

        public MD_StdMap mdStdMap
        {
            get
            {
                return MdStdMap;
            }
            set
            {
                MdStdMap = value;
            }
        }

        /// <summary>
        /// 是否可以发布
        /// </summary>
        /// <param name="t"></param>
        /// <returns></returns>
        public bool CanAdd(MD_StdMap t)
        {
            // True only when Scalar(t) returns null. Any non-null result, DBNull included, gives
            // false.
            if (Scalar(t) == null)
                return true;
            else
                return false;
        }
    }
}
