/*
 * Adds nothing to DAL_OB, so its default queries run on table ProFlowManage.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_ProFlowManage : DAL_OB<MD_ProFlowManage>
    {
    }
}
