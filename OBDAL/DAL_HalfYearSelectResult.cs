/*
 * Ties MD_HalfYearSelectResult to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_HalfYearSelectResult : DAL_OB<MD_HalfYearSelectResult>
    {
    }
}
