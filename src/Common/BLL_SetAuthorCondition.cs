/*
 * Closes the generic BLL_OB base over MD_SetAuthorCondition and DAL_SetAuthorCondition, adding
 * nothing.
 */
using OBModel;
using OBDAL;
namespace PELTEZO.Common
{
    public class BLL_SetAuthorCondition : BLL_OB<OBModel.Common.MD_SetAuthorCondition, OBDAL.Common.DAL_SetAuthorCondition>
    {

    }
}
