/*
 * Data access for MD_BaseInfo_BookBinding models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_BookBinding : DAL_OB<MD_BaseInfo_BookBinding>
    {
    }
}
