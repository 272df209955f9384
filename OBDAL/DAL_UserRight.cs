/*
 * Adds nothing to DAL_OB, so its default queries run on table UserRight.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UserRight : DAL_OB<MD_UserRight>
    {
    }
}
