/*
 * Binds MD_UC_Kind to DAL_UC_Kind through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
    public class BLL_UC_Kind:BLL_OB<MD_UC_Kind,DAL_UC_Kind>
    {
    }
}
