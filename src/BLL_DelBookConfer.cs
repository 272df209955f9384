using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 删除品种确认
	/// </summary>
	public class BLL_DelBookConfer:BLL_OB<MD_DelBookConfer,DAL_DelBookConfer>
	{
	}
}
