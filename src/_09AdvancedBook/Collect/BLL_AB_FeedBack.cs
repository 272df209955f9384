using OBDAL._09AdvancedBook.Collect;
using OBModel._09AdvancedBook.Collect;

namespace PELTEZO._09AdvancedBook.Collect
{
    /// <summary>
    /// BLL_AB_FeedBack BLL层
    /// 2014/8/25 13:48:40
    /// </summary>
    public class BLL_AB_FeedBack : BLL_OB<MD_AB_FeedBack,DAL_AB_FeedBack>
    {

    }
}
