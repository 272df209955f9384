/*
 * Closes the generic BLL_OB base over MD_BookErrorSubmit and DAL_BookErrorSubmit, adding no
 * members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO.Common
{
    public class BLL_BookErrorSubmit : BLL_OB<OBModel.Common.MD_BookErrorSubmit, OBDAL.Common.DAL_BookErrorSubmit>
    {
    }
}
