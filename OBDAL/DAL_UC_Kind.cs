/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_Kind.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_Kind : DAL_OB<MD_UC_Kind>
    {
    }
}
