/*
 * Data access for MD_BaseInfo_SupplyPrincipal models, relying wholly on DAL_OB's inherited
 * behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_SupplyPrincipal : DAL_OB<MD_BaseInfo_SupplyPrincipal>
    {
    }
}
