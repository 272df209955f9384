/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_StoreSet.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_StoreSet : DAL_OB<MD_UC_StoreSet>
    {
    }
}
