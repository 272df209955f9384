using OBModel;
using OBDAL;

namespace PELTEZO
{
	/// <summary>
	/// 分组与任务对应关系
	/// </summary>
	public class BLL_GroupRelationship:BLL_OB<MD_GroupRelationship,DAL_GroupRelationship>
	{
	}
}
