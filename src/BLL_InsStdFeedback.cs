using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 首批标准品不良反馈-添加
    /// </summary>
    public class BLL_InsStdFeedback : BLL_OB<MD_InsStdFeedback, DAL_InsStdFeedback>
    {
    }
}
