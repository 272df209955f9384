/*
 * Binds MD_TMallChangeList to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry.InternalQry.Child;

namespace OBDAL._06InternalQry.InternalQry.Child
{
    public class DAL_TMallChangeList : DAL_OB<MD_TMallChangeList>
    {
    }
}
