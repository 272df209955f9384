/*
 * Binds the kind accuracy query model to its data-access class through the generic BLL_OB base,
 * declaring no members of its own.
 */
using OBDAL._01DataTecDtp.BookBaseInfo.KindAcurracy;
using OBModel._01DataTecDtp.BookBaseInfo.KindAcurracy;
using System.Data.SqlClient;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.KindAcurracy
{
    public class BLL_KindAcurracyQuery : BLL_OB<MD_KindAcurracyQuery, DAL_KindAcurracyQuery>
    {
    }
}
