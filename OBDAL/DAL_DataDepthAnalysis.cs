/*
 * An empty subclass: MD_DataDepthAnalysis gets all its data access from DAL_OB.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataDepthAnalysis : DAL_OB<MD_DataDepthAnalysis>
    {
    }
}
