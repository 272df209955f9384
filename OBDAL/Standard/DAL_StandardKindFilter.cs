/*
 * Data access for MD_StandardKindFilter that uses only the members inherited from DAL_OB.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StandardKindFilter : DAL_OB<MD_StandardKindFilter>
    {
    }
}
