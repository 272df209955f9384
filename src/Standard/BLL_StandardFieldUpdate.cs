/*
 * Binds MD_StandardFieldUpdate to DAL_StandardFieldUpdate through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StandardFieldUpdate : BLL_OB<MD_StandardFieldUpdate, DAL_StandardFieldUpdate>
    {
    }
}
