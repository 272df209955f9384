/*
 * Data access for MD_BaseInfo_KindInfo models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_KindInfo : DAL_OB<MD_BaseInfo_KindInfo>
    {
    }
}
