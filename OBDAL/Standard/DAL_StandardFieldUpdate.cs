/*
 * Declares no members, so every MD_StandardFieldUpdate call runs DAL_OB's inherited code.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StandardFieldUpdate : DAL_OB<MD_StandardFieldUpdate>
    {
    }
}
