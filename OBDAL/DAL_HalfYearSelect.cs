/*
 * Ties MD_HalfYearSelect to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_HalfYearSelect : DAL_OB<MD_HalfYearSelect>
    {
    }
}
