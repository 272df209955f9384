/*
 * Binds MD_UC_DetailBookInfo to DAL_UC_DetailBookInfo through BLL_OB, adding no members.
 */
using OBModel;
using OBDAL;
using System.Data.SqlClient;

namespace PELTEZO
{
    public class BLL_UC_DetailBookInfo : BLL_OB<MD_UC_DetailBookInfo, DAL_UC_DetailBookInfo>
    {

    }
}
