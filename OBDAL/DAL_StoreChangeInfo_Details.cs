/*
 * Adds nothing to DAL_OB, so its default queries run on table StoreChangeInfo_Details.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StoreChangeInfo_Details : DAL_OB<MD_StoreChangeInfo_Details>
    {
    }
}
