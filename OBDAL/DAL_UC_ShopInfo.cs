/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_ShopInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_ShopInfo : DAL_OB<MD_UC_ShopInfo>
    {
    }
}
