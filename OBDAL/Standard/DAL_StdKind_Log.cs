/*
 * Declares no members, so every MD_StdKind_Log call runs DAL_OB's inherited code.
 */
using OBModel.Standard;

namespace OBDAL.Standard
{
    public class DAL_StdKind_Log : DAL_OB<MD_StdKind_Log>
    {
    }
}
