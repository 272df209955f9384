/*
 * Adds nothing to DAL_OB, so its default queries run on table StandardKind.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_StandardKind : DAL_OB<MD_StandardKind>
    {
    }
}
