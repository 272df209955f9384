/*
 * Adds nothing to DAL_OB, so its default queries run on table StdFeedback.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StdFeedback : DAL_OB<MD_StdFeedback>
    {
    }
}
