/*
 * Binds MD_StandardFieldStat to DAL_StandardFieldStat through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StandardFieldStat:BLL_OB<MD_StandardFieldStat, DAL_StandardFieldStat>
    {
    }
}
