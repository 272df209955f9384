/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreChangeInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreChangeInfo : DAL_OB<MD_StoreChangeInfo>
    {
    }
}
