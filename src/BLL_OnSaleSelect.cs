using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-在售- 条件
	/// </summary>
	public class BLL_OnSaleSelect:BLL_OB<MD_OnSaleSelect,DAL_OnSaleSelect>
	{
	}
}
