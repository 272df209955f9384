/*
 * An empty subclass, so MD_DrateTorInfoDel uses DAL_OB's data access unchanged.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DrateTorInfoDel : DAL_OB<MD_DrateTorInfoDel>
    {
    }
}
