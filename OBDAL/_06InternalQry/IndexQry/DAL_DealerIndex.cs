/*
 * Binds MD_DealerIndex to DAL_OB and adds or overrides no member.
 */
using OBModel._06InternalQry;

namespace OBDAL._06InternalQry.IndexQry
{
    public class DAL_DealerIndex : DAL_OB<MD_DealerIndex>
    {
    }
}
