/*
 * Binds MD_UC_TMallQrySameGoods to DAL_OB and adds or overrides no member.
 */
using OBModel._02DataStandard.WebStoreDataHandle.UC;

namespace OBDAL._02DataStandard.WebStoreDataHandle.UC
{
    public class DAL_UC_TMallQrySameGoods : DAL_OB<MD_UC_TMallQrySameGoods>
    {
    }
}
