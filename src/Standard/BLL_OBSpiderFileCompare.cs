/*
 * Binds MD_OBSpiderFileCompare to DAL_OBSpiderFileCompare through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;
using OBModel.Standard;
using OBDAL.Standard;

namespace PELTEZO.Standard
{
    public class BLL_OBSpiderFileCompare : BLL_OB<MD_OBSpiderFileCompare, DAL_OBSpiderFileCompare>
    {
    }
}
