/*
 * Data access for MD_BaseInfo_Country models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BaseInfo_Country : DAL_OB<MD_BaseInfo_Country>
    {
    }
}
