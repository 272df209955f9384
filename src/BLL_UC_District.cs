/*
 * Binds MD_UC_District to DAL_UC_District through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;

namespace PELTEZO
{
    public class BLL_UC_District : BLL_OB<MD_UC_District, DAL_UC_District>
    {
    }
}
