/*
 * Adds nothing to DAL_OB, so its default queries run on table MediaBookRankList.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_MediaBookRankList : DAL_OB<MD_MediaBookRankList>
    {
    }
}
