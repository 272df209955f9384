using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 首批标准品不良反馈-查询
    /// </summary>
    public class BLL_StdFeedback : BLL_OB<MD_StdFeedback, DAL_StdFeedback>
    {
    }
}
