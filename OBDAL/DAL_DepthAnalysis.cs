/*
 * Declares nothing; MD_DepthAnalysis is served entirely by inherited DAL_OB members.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DepthAnalysis : DAL_OB<MD_DepthAnalysis>
    {
    }
}
