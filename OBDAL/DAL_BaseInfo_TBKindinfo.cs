/*
 * Data access for MD_BaseInfo_TBKindInfo models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_TBKindinfo : DAL_OB<MD_BaseInfo_TBKindInfo>
    {
    }
}
