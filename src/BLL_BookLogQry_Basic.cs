using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 品种日志查询_基础信息
	/// </summary>
	public class BLL_BookLogQry_Basic:BLL_OB<MD_BookLogQry_Basic,DAL_BookLogQry_Basic>
	{
	}
}
