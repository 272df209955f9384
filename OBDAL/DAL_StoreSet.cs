/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreSet.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreSet : DAL_OB<MD_StoreSet>
    {
    }
}
