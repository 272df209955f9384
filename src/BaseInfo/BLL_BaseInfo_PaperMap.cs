/*
 * Business class for the paper map model; CanAdd returns true only when Scalar on the given model
 * returns null.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;
using OBSystem2014.Core.Entity;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_PaperMap BLL层
    /// 2015/1/20 10:40:02
    /// </summary>
    public class BLL_BaseInfo_PaperMap : BLL_OB<MD_BaseInfo_PaperMap, DAL_BaseInfo_PaperMap>
    {
        public bool CanAdd(MD_BaseInfo_PaperMap t)
        {
            return Scalar(t) == null;
        }
    }
}
