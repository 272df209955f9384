/*
 * Data access for MD_BaseInfo_BookSizeMap models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_BookSizeMap : DAL_OB<MD_BaseInfo_BookSizeMap>
    {
    }
}
