/*
 * Adds nothing to DAL_OB, so its default queries run on table KindHandbook.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_KindHandbook : DAL_OB<MD_KindHandbook>
    {
    }
}
