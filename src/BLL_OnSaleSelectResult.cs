using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-在售
	/// </summary>
	public class BLL_OnSaleSelectResult:BLL_OB<MD_OnSaleSelectResult,DAL_OnSaleSelectResult>
	{
	}
}
