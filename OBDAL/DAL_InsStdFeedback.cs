/*
 * Ties MD_InsStdFeedback to DAL_OB's generic data access, adding no members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_InsStdFeedback : DAL_OB<MD_InsStdFeedback>
    {
    }
}
