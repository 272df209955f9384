/*
 * Data access for MD_BookLogQry models, with no members beyond those DAL_OB supplies.
 */
using OBModel.BookQry;

namespace OBDAL.BookQry
{
    public class DAL_BookLogQry : DAL_OB<MD_BookLogQry>
    {
    }
}
