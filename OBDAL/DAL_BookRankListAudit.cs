/*
 * Declares nothing; MD_BookRankListAudit is served entirely by inherited DAL_OB members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookRankListAudit : DAL_OB<MD_BookRankListAudit>
    {
    }
}
