/*
 * Binds the dealer automation model to its data-access class through the generic BLL_OB base,
 * declaring no members of its own.
 */
using OBDAL._01DataTecDtp.BookBaseInfo.DealerAutomation;
using OBModel._01DataTecDtp.BookBaseInfo.DealerAutomation;
using System.Data.SqlClient;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.DealerAutomation
{
    public class BLL_DealerAutomation : BLL_OB<MD_DealerAutomation, DAL_DealerAutomation>
    {
    }
}
