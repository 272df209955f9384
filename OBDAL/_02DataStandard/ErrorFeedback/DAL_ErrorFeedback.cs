/*
 * Serves MD_ErrorFeedback through the DAL_OB base, adding no commands of its own.
 */
using OBModel._02DataStandard.ErrorFeedback;

namespace OBDAL._02DataStandard.ErrorFeedback
{
    public class DAL_ErrorFeedback : DAL_OB<MD_ErrorFeedback>
    {
    }
}
