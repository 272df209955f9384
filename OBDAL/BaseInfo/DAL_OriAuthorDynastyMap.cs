/*
 * Data access for MD_OriAuthorDynastyMap models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_OriAuthorDynastyMap : DAL_OB<MD_OriAuthorDynastyMap>
    {
    }
}
