/*
 * ISBN business logic on BLL_OB that adds one existence check, setting CmdType 1 and isbn on the
 * shared MD before calling Scalar().
 */
using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_PublishISBN 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PublishISBN : BLL_OB<MD_BaseInfo_PublishISBN, DAL_BaseInfo_PublishISBN>
    {
        /// <summary>
        /// 指定刊物代码是否已存在
        /// </summary>
        /// <param name="publishISBN">刊物编码</param>
        /// <returns></returns>
        public bool ExistISBN(string publishISBN)
        {
            MD.CmdType = 1;
            MD.isbn = publishISBN;
            // The result is true whenever Scalar() returns any non-null value, and the isbn stays
            // set on MD afterwards.
            return Scalar() != null;
        }
    }
}
