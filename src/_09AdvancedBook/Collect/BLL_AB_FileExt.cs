using OBDAL._09AdvancedBook.Collect;
using OBModel._09AdvancedBook.Collect;

namespace PELTEZO._09AdvancedBook.Collect
{
    /// <summary>
    /// BLL_AB_FileExt BLL层
    /// 2014/8/25 13:48:52
    /// </summary>
    public class BLL_AB_FileExt : BLL_OB<MD_AB_FileExt, DAL_AB_FileExt>
    {

    }
}
