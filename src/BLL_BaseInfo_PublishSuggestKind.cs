using System.Linq.Expressions;

using OBModel;
using OBDAL;

namespace PELTEZO
{
    /// <summary>
    /// 业务逻辑类BLL_BaseInfo_PublishSuggestKind 的摘要说明。
    /// </summary>
    public class BLL_BaseInfo_PublishSuggestKind : BLL_OB<MD_BaseInfo_PublishSuggestKind, DAL_BaseInfo_PublishSuggestKind>
    {

    }
}
