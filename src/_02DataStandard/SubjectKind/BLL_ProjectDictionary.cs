using OBDAL._02DataStandard.SubjectKind;
using OBModel._02DataStandard.SubjectKind;

namespace PELTEZO._02DataStandard.SubjectKind
{
    /// <summary>
    /// 功能描述：数据字典表 业务逻辑类
    /// </summary>
    public class BLL_ProjectDictionary : BLL_OB<MD_ProjectDictionary, DAL_ProjectDictionary>
    {
    }
}
