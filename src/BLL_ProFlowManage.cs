using OBDAL;
using OBModel;

namespace PELTEZO
{
	/// <summary>
	/// 进度管理
	/// </summary>
	public class BLL_ProFlowManage:BLL_OB<MD_ProFlowManage,DAL_ProFlowManage>
	{
		
	}
}
