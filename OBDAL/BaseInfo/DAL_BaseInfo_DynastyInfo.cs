/*
 * Data access for MD_BaseInfo_DynastyInfo models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_BaseInfo_DynastyInfo : DAL_OB<MD_BaseInfo_DynastyInfo>
    {
    }
}
