/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_District.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_District : DAL_OB<MD_UC_District>
    {
    }
}
