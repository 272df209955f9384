/*
 * Data access for MD_SelectFieldsCondition models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel.Common;

namespace OBDAL.Common
{
    public class DAL_SelectFieldsCondition : DAL_OB<MD_SelectFieldsCondition>
    {
    }
}
