using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 品种日志查询_删除
	/// </summary>
	public class BLL_BookLogQry_Del:BLL_OB<MD_BookLogQry_Del,DAL_BookLogQry_Del>
	{
	}
}
