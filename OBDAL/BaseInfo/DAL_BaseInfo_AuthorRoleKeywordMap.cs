using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_AuthorRoleKeywordMap : DAL_OB<MD_BaseInfo_AuthorRoleKeywordMap>
    {
    }
}
