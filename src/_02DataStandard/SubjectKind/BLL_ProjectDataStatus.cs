using OBDAL._02DataStandard.SubjectKind;
using OBModel._02DataStandard.SubjectKind;

namespace PELTEZO._02DataStandard.SubjectKind
{
    /// <summary>
    /// 功能描述：数据状态表 业务逻辑类
    /// </summary>
    public class BLL_ProjectDataStatus : BLL_OB<MD_ProjectDataStatus, DAL_ProjectDataStatus>
    {
    }
}
