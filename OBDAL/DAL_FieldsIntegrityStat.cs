/*
 * Ties MD_FieldsIntegrityStat to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_FieldsIntegrityStat : DAL_OB<MD_FieldsIntegrityStat>
    {
    }
}
