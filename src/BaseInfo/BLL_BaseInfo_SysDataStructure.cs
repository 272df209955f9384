using OBDAL.BaseInfo;
using OBModel.BaseInfo;

namespace PELTEZO.BaseInfo
{
    /// <summary>
    /// BLL_BaseInfo_SysDataStructure BLL层
    /// 2014/9/19 11:13:22
    /// </summary>
    public class BLL_BaseInfo_SysDataStructure : BLL_OB<MD_BaseInfo_SysDataStructure, DAL_BaseInfo_SysDataStructure>
    {

    }
}
