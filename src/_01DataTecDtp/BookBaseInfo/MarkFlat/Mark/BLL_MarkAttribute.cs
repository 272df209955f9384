using OBModel._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;
using OBDAL._01DataTecDtp.BookBaseInfo.MarkFlat.Mark;

namespace PELTEZO._01DataTecDtp.BookBaseInfo.MarkFlat.Mark
{
    //【MarkAttribute】
    public class BLL_MarkAttribute : BLL_OB<MD_MarkAttribute, DAL_MarkAttribute>
    {

    }
}
