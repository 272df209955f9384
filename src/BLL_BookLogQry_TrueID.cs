using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 品种日志查询_钉真ID
	/// </summary>
	public class BLL_BookLogQry_TrueID:BLL_OB<MD_BookLogQry_TrueID,DAL_BookLogQry_TrueID>
	{
	}
}
