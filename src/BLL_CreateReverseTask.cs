using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 按品种ID生成反查任务
    /// </summary>
    public class BLL_CreateReverseTask : BLL_OB<MD_CreateReverseTask, DAL_CreateReverseTask>
    {
    }
}
