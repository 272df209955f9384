/*
 * Data access for MD_StdPrincipal models, with no members beyond those DAL_OB supplies.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_StdPrincipal : DAL_OB<MD_StdPrincipal>
    {
    }
}
