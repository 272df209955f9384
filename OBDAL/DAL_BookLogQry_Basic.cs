/*
 * Adds no members; MD_BookLogQry_Basic is read and written through DAL_OB alone.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookLogQry_Basic : DAL_OB<MD_BookLogQry_Basic>
    {
    }
}
