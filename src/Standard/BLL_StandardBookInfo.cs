/*
 * Binds MD_StandardBookInfo to DAL_StandardBookInfo through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_StandardBookInfo : BLL_OB<MD_StandardBookInfo, DAL_StandardBookInfo>
    {

    }
}
