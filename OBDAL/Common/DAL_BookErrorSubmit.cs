/*
 * Data access for MD_BookErrorSubmit models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.Common;

namespace OBDAL.Common
{
    public class DAL_BookErrorSubmit : DAL_OB<MD_BookErrorSubmit>
    {
    }
}
