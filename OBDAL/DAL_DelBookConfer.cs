/*
 * An empty subclass: MD_DelBookConfer gets all its data access from DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DelBookConfer : DAL_OB<MD_DelBookConfer>
    {
    }
}
