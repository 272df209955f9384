using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 结构化字段的统计-品种
    /// </summary>
    public class BLL_FieldsIntegrityStat : BLL_OB<MD_FieldsIntegrityStat, DAL_FieldsIntegrityStat>
    {
    }
}
