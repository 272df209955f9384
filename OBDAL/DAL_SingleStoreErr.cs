/*
 * Adds nothing to DAL_OB, so its default queries run on table SingleStoreErr.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_SingleStoreErr : DAL_OB<MD_SingleStoreErr>
    {
    }
}
