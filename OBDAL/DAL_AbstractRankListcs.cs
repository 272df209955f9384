/*
 * Data access for MD_AbstractRankList models, with no members beyond those DAL_OB supplies.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_AbstractRankListcs : DAL_OB<MD_AbstractRankList>
    {
    }
}
