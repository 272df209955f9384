/*
 * Data access for MD_BaseInfo_SysDataStructure models, relying wholly on DAL_OB's inherited
 * behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_SysDataStructure : DAL_OB<MD_BaseInfo_SysDataStructure>
    {
    }
}
