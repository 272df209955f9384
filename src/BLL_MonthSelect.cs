using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 数据提取-选书查-月查 - 条件
	/// </summary>
	public class BLL_MonthSelect:BLL_OB<MD_MonthSelect,DAL_MonthSelect>
	{
	}
}
