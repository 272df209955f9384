/*
 * Adds no members; MD_DrateTorInfoQry is read and written through DAL_OB alone.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DrateTorInfoQry : DAL_OB<MD_DrateTorInfoQry>
    {
    }
}
