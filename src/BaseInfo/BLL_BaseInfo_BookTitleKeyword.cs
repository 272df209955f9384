/*
 * Business class for the title-keyword model whose CanAdd returns true only when Scalar on the
 * given model returns null.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_BookTitleKeyword BLL层
    /// 2015/7/22 9:17:09
    /// </summary>
    public class BLL_BaseInfo_BookTitleKeyword : BLL_OB<MD_BaseInfo_BookTitleKeyword, DAL_BaseInfo_BookTitleKeyword>
    {
        public bool CanAdd(MD_BaseInfo_BookTitleKeyword t)
        {
            return Scalar(t) == null;
        }
    }
}
