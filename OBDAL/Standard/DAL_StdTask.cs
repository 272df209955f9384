/*
 * Data access for MD_StdTask that uses only the members inherited from DAL_OB.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StdTask : DAL_OB<MD_StdTask>
    {
    }
}
