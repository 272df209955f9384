/*
 * An empty subclass: MD_BookLogQry_TrueID gets all its data access from DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BookLogQry_TrueID : DAL_OB<MD_BookLogQry_TrueID>
    {
    }
}
