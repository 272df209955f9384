/*
 * Declares nothing, so MD_DataStoreRoom relies wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataStoreRoom : DAL_OB<MD_DataStoreRoom>
    {
    }
}
