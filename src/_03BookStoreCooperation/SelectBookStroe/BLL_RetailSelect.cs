using OBDAL._03BookStoreCooperation.SelectBookStroe;
using OBModel._03BookStoreCooperation.SelectBookStroe;

namespace PELTEZO._03BookStoreCooperation.SelectBookStroe
{
    /// <summary>
    /// 功能描述：销售配货站点分组表 业务逻辑类
    /// </summary>
    public class BLL_RetailSelect : BLL_OB<MD_RetailSelect, DAL_RetailSelect>
    {
    }
}
