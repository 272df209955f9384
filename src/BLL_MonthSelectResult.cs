using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-月查 
	/// </summary>
	public class BLL_MonthSelectResult:BLL_OB<MD_MonthSelectResult,DAL_MonthSelectResult>
	{
	}
}
