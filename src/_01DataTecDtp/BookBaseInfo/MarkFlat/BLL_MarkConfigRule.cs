using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat;
using CommonLib;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat
{
    //【MarkConfigRule】
    public class BLL_MarkConfigRule : BLL_OB<MD_MarkConfigRule, DAL_MarkConfigRule>
    {

    }
}
