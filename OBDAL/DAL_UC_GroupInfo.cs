/*
 * Adds nothing to DAL_OB, so its default queries run on table UC_GroupInfo.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_UC_GroupInfo : DAL_OB<MD_UC_GroupInfo>
    {
    }
}
