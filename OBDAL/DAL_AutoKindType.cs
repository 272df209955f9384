/*
 * Data access for MD_AutoKindType models, adding nothing to DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_AutoKindType : DAL_OB<MD_AutoKindType>
    {
    }
}
