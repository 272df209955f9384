/*
 * Business class for the book-size map model; CanAdd returns true only when Scalar for the
 * supplied model yields null.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_BookSizeMap BLL层
    /// 2014/11/25 14:05:30
    /// </summary>
    public class BLL_BaseInfo_BookSizeMap : BLL_OB<MD_BaseInfo_BookSizeMap, DAL_BaseInfo_BookSizeMap>
    {
        public bool CanAdd(MD_BaseInfo_BookSizeMap t)
        {
            return Scalar(t) == null;
        }
    }
}
