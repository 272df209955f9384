/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_DetailBookInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_DetailBookInfo : DAL_OB<MD_UC_DetailBookInfo>
    {
    }
}
