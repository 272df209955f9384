/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_StoreInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_StoreInfo : DAL_OB<MD_UC_StoreInfo>
    {
    }
}
