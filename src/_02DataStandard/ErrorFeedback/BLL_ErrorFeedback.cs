/*
 * Pairs the error-feedback model and data class through BLL_OB, adding nothing.
 */
using OBModel._02DataStandard.ErrorFeedback;
using OBDAL._02DataStandard.ErrorFeedback;

namespace PELTEZO._02DataStandard.ErrorFeedback
{
    public class BLL_ErrorFeedback : BLL_OB<MD_ErrorFeedback, DAL_ErrorFeedback>
    {

    }
}
