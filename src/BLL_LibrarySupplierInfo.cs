using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 量比例维护
    /// </summary>
    public class BLL_LibrarySupplierInfo : BLL_OB<MD_LibrarySupplierInfo, DAL_LibrarySupplierInfo>
    {
    }
}
