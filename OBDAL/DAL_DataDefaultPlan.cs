/*
 * Declares nothing, so MD_DataDefaultPlan relies wholly on DAL_OB's inherited behaviour.
 */
using OBModel;

namespace OBDAL
{
    public class DAL_DataDefaultPlan : DAL_OB<MD_DataDefaultPlan>
    {
    }
}
