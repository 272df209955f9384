/*
 * Data access for MD_SetAuthorCondition models, relying wholly on DAL_OB's inherited behaviour.
 */
using OBModel.Common;

namespace OBDAL.Common
{
    public class DAL_SetAuthorCondition : DAL_OB<MD_SetAuthorCondition>
    {
    }
}
