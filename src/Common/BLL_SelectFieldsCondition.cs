/*
 * Closes the generic BLL_OB base over MD_SelectFieldsCondition and DAL_SelectFieldsCondition,
 * adding nothing.
 */
using OBModel;
using OBDAL;
namespace PELTEZO.Common
{
    public class BLL_SelectFieldsCondition : BLL_OB<OBModel.Common.MD_SelectFieldsCondition, OBDAL.Common.DAL_SelectFieldsCondition>
    {

    }
}
