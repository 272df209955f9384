/*
 * Data access for MD_XlsTemplateConfig models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_XlsTemplateConfig : DAL_OB<MD_XlsTemplateConfig>
    {
    }
}
