/*
 * Business-layer class for depth analysis adding no members to its base.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
    public class BLL_DepthAnalysis : BLL_OB<MD_DepthAnalysis, DAL_DepthAnalysis>
    { }
}
