using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-周查 
	/// </summary>
	public class BLL_WeekOnSaleSelectResult:BLL_OB<MD_WeekOnSaleSelectResult,DAL_WeekOnSaleSelectResult>
	{
	}
}
