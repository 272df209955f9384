/*
 * Data access for MD_BaseInfo_OptionInfo models, with no members beyond those DAL_OB supplies.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_OptionInfo : DAL_OB<MD_BaseInfo_OptionInfo>
    {
    }
}
