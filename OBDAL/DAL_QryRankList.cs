/*
 * Adds nothing to DAL_OB, so its default queries run on table QryRankList.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_QryRankList : DAL_OB<MD_QryRankList>
    {
    }
}
