/*
 * Data access for MD_BatchUpdate models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_BatchUpdate : DAL_OB<MD_BatchUpdate>
    {
    }
}
