/*
 * Binds MD_AuthorType to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry.IndexQry;

namespace OBDAL._06InternalQry.IndexQry.AuthorIndex
{
    public class DAL_AuthorType : DAL_OB<MD_AuthorType>
    {
    }
}
