/*
 * Data access for MD_QryTaskDetail that uses only the members inherited from DAL_OB.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_QryTaskDetail : DAL_OB<MD_QryTaskDetail>
    {
    }
}
