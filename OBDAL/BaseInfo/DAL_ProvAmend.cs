/*
 * Data access for MD_ProvAmend models, relying wholly on DAL_OB's inherited behaviour here.
 */
using OBModel.BaseInfo;

namespace OBDAL.BaseInfo
{
    public class DAL_ProvAmend : DAL_OB<MD_ProvAmend>
    {
    }
}
