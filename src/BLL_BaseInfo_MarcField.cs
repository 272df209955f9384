using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 基础信息管理 - 标记设置
    /// </summary> 
    public class BLL_BaseInfo_MarcField : BLL_OB<MD_BaseInfo_MarcField, DAL_BaseInfo_MarcField>
    {                
    }
}
