/*
 * Data access for MD_DealerAutomation that uses only the members inherited from DAL_OB.
 */
using OBModel._01DataTecDtp.BookBaseInfo.DealerAutomation;

namespace OBDAL._01DataTecDtp.BookBaseInfo.DealerAutomation
{
    public class DAL_DealerAutomation : DAL_OB<MD_DealerAutomation>
    {
    }
}
