/*
 * Business class for the language map model; CanAdd allows adding only when Scalar for the given
 * model yields null.
 */
using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_LanguageMap BLL层
    /// 2014/12/11 11:15:39
    /// </summary>
    public class BLL_BaseInfo_LanguageMap : BLL_OB<MD_BaseInfo_LanguageMap, DAL_BaseInfo_LanguageMap>
    {
        public bool CanAdd(MD_BaseInfo_LanguageMap t)
        {
            return Scalar(t) == null;
        }
    }
}
