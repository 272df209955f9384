/*
 * Data access for MD_BaseInfo_Dealer models, with no members beyond those DAL_OB supplies.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Dealer : DAL_OB<MD_BaseInfo_Dealer>
    {
    }
}
