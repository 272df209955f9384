/*
 * Data access for MD_BaseInfo_AuthorKeyword models, adding nothing to DAL_OB's inherited
 * behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_AuthorKeyword : DAL_OB<MD_BaseInfo_AuthorKeyword>
    {
    }
}
