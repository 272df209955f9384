/*
 * Data access for MD_StandardFieldStat that uses only the members inherited from DAL_OB.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StandardFieldStat : DAL_OB<MD_StandardFieldStat>
    {
    }
}
