/*
 * Data access for MD_StdMap that uses only the members inherited from DAL_OB.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StdMap : DAL_OB<MD_StdMap>
    {
    }
}
