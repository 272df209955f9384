/*
 * Data access for MD_KeywordToReplace models, with no members beyond those DAL_OB supplies.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_KeywordToReplace : DAL_OB<MD_KeywordToReplace>
    {
    }
}
