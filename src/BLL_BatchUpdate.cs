using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 批量更新
    /// </summary>
    public class BLL_BatchUpdate : BLL_OB<MD_BatchUpdate, DAL_BatchUpdate>
    {
    }
}
