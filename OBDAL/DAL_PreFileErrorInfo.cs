/*
 * Adds nothing to DAL_OB, so its default queries run on table PreFileErrorInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_PreFileErrorInfo : DAL_OB<MD_PreFileErrorInfo>
    {
    }
}
