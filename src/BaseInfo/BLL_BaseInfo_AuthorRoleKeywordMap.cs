/*
 * Business class for the role–keyword map model that adds one check: CanAdd treats a null Scalar
 * result as permission to add.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_AuthorRoleKeywordMap BLL层
    /// 2014/12/9 15:26:05
    /// </summary>
    public class BLL_BaseInfo_AuthorRoleKeywordMap : BLL_OB<MD_BaseInfo_AuthorRoleKeywordMap, DAL_BaseInfo_AuthorRoleKeywordMap>
    {
        public bool CanAdd(MD_BaseInfo_AuthorRoleKeywordMap t)
        {
            // True only when Scalar for the given model returns null.
            return Scalar(t) == null;
        }
    }
}
