/*
 * Binds MD_TMallLog to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.WebStoreDataHandle.Tmall;

namespace OBDAL._02DataStandard.WebStoreDataHandle.Tmall
{
    public class DAL_TMallLog : DAL_OB<MD_TMallLog>
    {
    }
}
