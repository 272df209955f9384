/*
 * Adds nothing to DAL_OB, so its default queries run on table SingleStoreGroup.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_SingleStoreGroup : DAL_OB<MD_SingleStoreGroup>
    {
    }
}
