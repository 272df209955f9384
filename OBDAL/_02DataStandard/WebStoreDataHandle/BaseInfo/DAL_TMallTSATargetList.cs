/*
 * Binds MD_TMallTSATargetList to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.WebStoreDataHandle.BaseInfo;

namespace OBDAL._02DataStandard.WebStoreDataHandle.BaseInfo
{
    public class DAL_TMallTSATargetList : DAL_OB<MD_TMallTSATargetList>
    {
    }
}
