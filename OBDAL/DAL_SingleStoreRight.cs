/*
 * Adds nothing to DAL_OB, so its default queries run on table SingleStoreRight.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_SingleStoreRight : DAL_OB<MD_SingleStoreRight>
    {
    }
}
