using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_XlsTemplateConfig BLL层
    /// 2016/9/9 11:58:46
    /// </summary>
    public class BLL_XlsTemplateConfig : BLL_OB<MD_XlsTemplateConfig, DAL_XlsTemplateConfig>
    {
    }
}
