/*
 * Declares no members, so every MD_StdPlotCpy call runs DAL_OB's inherited code.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StdPlotCpy : DAL_OB<MD_StdPlotCpy>
    {
    }
}
