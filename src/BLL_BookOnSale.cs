using OBDAL;
using OBModel;

namespace PELTEZO
{
    /// <summary>
    /// 品种在售
    /// </summary>
    public class BLL_BookOnSale : BLL_OB<MD_BookOnSale, DAL_BookOnSale>
    {
    }
}
