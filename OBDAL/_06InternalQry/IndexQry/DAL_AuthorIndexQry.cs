/*
 * Binds MD_AuthorIndexQry to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry.IndexQry;

namespace OBDAL._06InternalQry.IndexQry
{
    public class DAL_AuthorIndexQry : DAL_OB<MD_AuthorIndexQry>
    {
    }
}
