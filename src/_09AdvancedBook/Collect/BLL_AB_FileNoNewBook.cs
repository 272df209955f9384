using OBDAL._09AdvancedBook.Collect;
using OBModel._09AdvancedBook.Collect;

namespace PELTEZO._09AdvancedBook.Collect
{
    /// <summary>
    /// BLL_AB_FileNoNewBook BLL层
    /// 2014/11/10 14:30:13
    /// </summary>
    public class BLL_AB_FileNoNewBook : BLL_OB<MD_AB_FileNoNewBook,DAL_AB_FileNoNewBook>
    {

    }
}
