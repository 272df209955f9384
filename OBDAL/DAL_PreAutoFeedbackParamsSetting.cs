/*
 * Adds nothing to DAL_OB, so its default queries run on table PreAutoFeedbackParamsSetting.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_PreAutoFeedbackParamsSetting : DAL_OB<MD_PreAutoFeedbackParamsSetting>
    {
    }
}
