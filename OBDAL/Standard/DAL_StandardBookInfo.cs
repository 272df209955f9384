/*
 * Declares no members, so every MD_StandardBookInfo call runs DAL_OB's inherited code.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StandardBookInfo : DAL_OB<MD_StandardBookInfo>
    {
    }
}
